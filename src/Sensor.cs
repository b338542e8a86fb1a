/*
 * Calls the overridable activated hook on entry and on every physics step while a player-tagged 2D
 * collider stays in the trigger.
 */
using UnityEngine;

public class Sensor : MonoBehaviour
{

  void OnTriggerEnter2D(Collider2D other)
  {
    if (other.tag == TagList.PLAYER)
    {
      activated();
    }
  }

  void OnTriggerStay2D(Collider2D other)
  {
    if (other.tag == TagList.PLAYER)
    {
      activated();
    }
  }

  protected virtual void activated()
  {
  }
}
