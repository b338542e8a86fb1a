/*
 * Calls the overridable colleced hook whenever a 2D collider tagged as the player enters this
 * trigger.
 */
using UnityEngine;


public class CollectableItem : MonoBehaviour
{
  void Start()
  {       
  }

  void Update()
  {
  }

  void OnTriggerEnter2D(Collider2D other)
  {
    if (other.tag == TagList.PLAYER)
    {
      colleced();
    }
  }
    
  protected virtual void colleced(){
  }  
}
