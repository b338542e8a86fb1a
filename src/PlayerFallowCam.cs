using UnityEngine;

public class PlayerFallowCam : MonoBehaviour {

	public float followSpeed = 1f;		//Speed of the camera
	public float minZoomSpeed = 20f;	//Min speed for zoom to start changing 
	public float maxZoomSpeed = 40f;	//Speed for zoom to be at its max
	public float maxZoomFactor = 0.6f;	//How much we rescale the camera view at maxZoomSpeed
	public float tilesize = 32f;		//The size of the tilemap spritesheets sprites
	public float pixel_per_meter_pixelset = 32f;

	private float pixels_per_meter = 35f; //Quantity of pixels per meter

	private tk2dCamera cam;				//Reference to the camera itself
	private Transform target;			//Target to follow
	private CarController carcontroller;
	private Vector3 auxVector;			//Auxiliary vector to change sizes

	private tk2dTileMap tilemap;

	// Use this for initialization
	void Start () {

		cam = GetComponent<tk2dCamera>();

		auxVector = new Vector3(0,0,0);

		tilemap = Singleton<ManagerReferencias>.Instance.ObtenerReferencia(NombresReferencias.NOMBRES_REFERENCIAS.TILE_MAP_SETTINGS).GetComponent<tk2dTileMap>();

		target = Singleton<ManagerReferencias>.Instance.ObtenerReferencia(NombresReferencias.NOMBRES_REFERENCIAS.PLAYER).transform;
		carcontroller = Singleton<ManagerReferencias>.Instance.ObtenerReferencia(NombresReferencias.NOMBRES_REFERENCIAS.PLAYER).GetComponent<CarController>();
	}
	
	void FixedUpdate () {
		// The camera stops following once the car is dead.
		if (!carcontroller.isDead())
		{
			Vector3 previousPosition = this.transform.position;
			// MoveTowards moves the camera at most followSpeed units per second toward the target.
			Vector3 nextPosition = Vector3.MoveTowards(previousPosition, target.position, followSpeed * Time.deltaTime);
			
			//Avoids camera focusing out of the level when reaching horizontal left screen border
			if (target.position.x > cam.ScreenExtents.width * 0.5f)
			{
				auxVector = target.position;

				//Avoids camera focusing out the level when reaching the earth
				if (target.position.y < cam.ScreenExtents.height * 0.5f)
				{
					// The bottom clamp only applies once the target is past the left half-screen.
					auxVector.y = cam.ScreenExtents.height * 0.5f;
					
					nextPosition = Vector3.MoveTowards(previousPosition, auxVector, followSpeed * Time.deltaTime);
				}

				//Avoids camera focusing out the level when reaching the horizontal right screen border
				if ((target.position.x + cam.ScreenExtents.width * 0.5f) > tilemap.width)
				{
					// The camera centre is pinned half a screen in from the right edge, minus 1.
					// With width 200 and a 20-wide screen this gives 189.
					auxVector.x = tilemap.width - cam.ScreenExtents.width * 0.5f - 1.0f;
					
					// auxVector may already have its y clamped, so the bottom and right clamps
					// combine.
					nextPosition = Vector3.MoveTowards(previousPosition, auxVector, followSpeed * Time.deltaTime);
				}
			}
			else
			{
				auxVector = target.position;
				// Near the left edge the x position is pinned to half a screen width, and y
				// follows the target unclamped.
				auxVector.x = cam.ScreenExtents.width * 0.5f;
				
				nextPosition = Vector3.MoveTowards(previousPosition, auxVector, followSpeed * Time.deltaTime);
			}

			// The camera keeps its own depth.
			nextPosition.z = previousPosition.z;

			transform.position = nextPosition;
		}
	}
}
