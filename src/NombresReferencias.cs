/// <summary>
/// Nests an enum of ten reference names, from FPS and PLAYER to SIRENA, inside a Singleton-derived
/// class.
/// </summary>
public class NombresReferencias : Singleton<NombresReferencias>
{
    public enum NOMBRES_REFERENCIAS
    {
        FPS,
        CAMARA_JUEGO,
        PLAYER,
        BOTON_AVANZAR,
        BOTON_RETROCEDER,
        TILE_MAP_SETTINGS,
        TILE_MAP_BACKGROUND_SETTINGS,
        END_SENSOR,
        END_PARTICLE_EMITER,
        SIRENA
    }


}
