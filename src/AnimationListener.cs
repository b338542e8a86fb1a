/*
 * Marks itself ended and forwards the animation-end event to its assigned Paciente.
 */
using UnityEngine;

public class AnimationListener : MonoBehaviour {
    private bool _isEnded = false;
    public Paciente _paciente;
    public Color _color;

    public void end_animation()
    {
        this._isEnded = true;
        this._paciente.end_animation();
    }
}
