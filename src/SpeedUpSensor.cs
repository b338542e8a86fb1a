using UnityEngine;

public class SpeedUpSensor : Sensor {

    public SpeedUp _speedUp;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    protected override void activated()
    {
        // The base activation runs before the boost force is applied.
        base.activated();
        _speedUp.applyForce();
    }
}
