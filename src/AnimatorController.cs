/*
 * Forwards animation_started and animation_ended calls to the assigned AchivmentGUIManager's
 * anim_started and anim_ended.
 */
using UnityEngine;

public class AnimatorController : MonoBehaviour {
	public AchivmentGUIManager achivmentguimanager;	

   public void animation_ended()
   {        
	   achivmentguimanager.anim_ended();
   }

   public void animation_started()
   {          
	   achivmentguimanager.anim_started();
   }
}
