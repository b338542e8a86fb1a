/*
 * isFired turns true only when a collider leaves the trigger; entering or staying sets it back to
 * false.
 */
using UnityEngine;

public class AirSensor : MonoBehaviour
{
  public bool isFired = false;

  void OnTriggerEnter(Collider other)
  {
    isFired = false;
  }

  void OnTriggerStay(Collider other)
  {
    isFired = false;
  }

  void OnTriggerExit(Collider other)
  {
    isFired = true;
  }
}
