using UnityEngine;
using System.Collections.Generic;

public class ManagerReferencias : Singleton <ManagerReferencias>
{
	/// <summary>
	/// One object per role; every scene load registers its objects anew from ReferenciaBasica.Awake,
	/// so a later object of the same role replaces the earlier one.
	/// </summary>
	private Dictionary<NombresReferencias.NOMBRES_REFERENCIAS, GameObject> referencias = new Dictionary<NombresReferencias.NOMBRES_REFERENCIAS, GameObject>();

	protected ManagerReferencias(){}

	public void AgregarReferencia(NombresReferencias.NOMBRES_REFERENCIAS nombreReferencia, GameObject objeto)
	{
		referencias[nombreReferencia] = objeto;
	}

	public GameObject ObtenerReferencia(NombresReferencias.NOMBRES_REFERENCIAS nombreReferencia)
	{
		GameObject objeto;
		referencias.TryGetValue(nombreReferencia, out objeto);
		return objeto;
	}
}
