/*
 * Registers its GameObject in ManagerReferencias under the chosen enum name during Awake. Because
 * Awake runs before Start, lookups made in Start, such as those in GameGUIManager, find it.
 * CompararSi reports whether its name equals the given one.
 */
using UnityEngine;

public class ReferenciaBasica : MonoBehaviour {
	
	public NombresReferencias.NOMBRES_REFERENCIAS nombreReferencia;

	// Use this for initialization
	void Awake () {
		Singleton<ManagerReferencias>.Instance.AgregarReferencia(nombreReferencia,gameObject);
		
	}
	
	public bool CompararSi(NombresReferencias.NOMBRES_REFERENCIAS nombreABuscar)
	{
		
		if(nombreReferencia.CompareTo(nombreABuscar) == 0)
		{
			return true;
		}
		
		return false;
		
	}

}
