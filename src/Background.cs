/*
 * Parallax scroller for the background layers. Start finds the game camera and the background tile
 * map through ManagerReferencias and places every child layer at x 0 and a y derived from the tile
 * map height. Update then moves this object to follow the camera, scaled by scroll_speed and
 * offset vertically by map_height.
 */
using UnityEngine;

public class Background : MonoBehaviour {

    private GameObject target;
    public float scroll_speed = 0.005f;
    private Vector3 aux_vector;
    private GameObject[] child_layer;
    private tk2dTileMap tilemap;
    private float y_offset_center;

    private float map_height;

	void Start () {

        target = Singleton<ManagerReferencias>.Instance.ObtenerReferencia(NombresReferencias.NOMBRES_REFERENCIAS.CAMARA_JUEGO);
        aux_vector = new Vector3(0, 0, 0);
        tilemap = Singleton<ManagerReferencias>.Instance.ObtenerReferencia(NombresReferencias.NOMBRES_REFERENCIAS.TILE_MAP_BACKGROUND_SETTINGS).GetComponent<tk2dTileMap>();        
        // A quarter of the tile map height; for example, height 40 gives 10.
        y_offset_center = tilemap.height*0.5f*0.5f;
        // Three quarters of the height; height 40 gives 30.
        map_height = (tilemap.height*3)*0.25f;

        child_layer = new GameObject[transform.childCount];
        
        int i = 0;
        // Only x and y of each child are replaced; its z, and with it the draw depth, is kept.
        foreach (Transform child in transform){
            child_layer[i] = child.gameObject;
            child_layer[i].transform.position = new Vector3(0, y_offset_center, child_layer[i].transform.position.z);         
            i = i + 1;
        }
	}

    void Update()
    {
        // Example with scroll_speed 0.005 and map_height 30: a camera at (200, 50) puts this
        // object at (1, 0.1), with z unchanged.
        aux_vector.x = target.transform.position.x * scroll_speed;
        aux_vector.y = (target.transform.position.y - map_height) * scroll_speed;
        aux_vector.z =  transform.position.z;
        transform.position = aux_vector;
    }		
}
