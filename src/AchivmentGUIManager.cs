/*
 * Shows achievement popups one at a time from the static stack. Update starts the panel animation
 * when the stack holds items and no popup is showing. anim_started pops the top Item and shows its
 * matching object through unlock_level_achivement, and anim_ended hides that object and clears the
 * busy flag so Update can start the next popup. anim_started must run before anim_ended, because
 * anim_ended reads the item that anim_started stored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AchivmentGUIManager: MonoBehaviour
{
		
	/// <summary>
	/// Holds the item popped by anim_started until anim_ended hides it. It is null while no popup
	/// is shown.
	/// </summary>
	Item aux_achivment = null;
	/// <summary>
	/// Static and created once, so an achievement pushed before Start is kept until shown. Being a
	/// stack, the most recently pushed achievement is shown first.
	/// </summary>
	public static Stack<Item> achivment = new Stack<Item>();
	
	/// <summary>
	/// Start reads the Animation component from this panel, and that animation plays each popup.
	/// </summary>
	public GameObject achivment_pannel;
	
	/// <summary>
	/// There is one object per achievement key, and unlock_level_achivement toggles only the object
	/// whose key matches.
	/// </summary>
	public GameObject achivment_level_1;
	public GameObject achivment_level_2;
	public GameObject achivment_level_3;
	public GameObject achivment_level_4;
	public GameObject achivment_level_5;
	public GameObject achivment_level_6;
	public GameObject achivment_level_7;
	public GameObject achivment_level_all_done;
	
	public GameObject achivment_perfect_level_1;
	public GameObject achivment_perfect_level_2;
	public GameObject achivment_perfect_level_3;
	public GameObject achivment_perfect_level_4;
	public GameObject achivment_perfect_level_5;
	public GameObject achivment_perfect_level_6;
	public GameObject achivment_perfect_level_7;
	public GameObject achivment_perfect_all_levels;
	
	public GameObject achivment_medicine_1;
	public GameObject achivment_medicine_2;
	public GameObject achivment_medicine_3;
	public GameObject achivment_medicine_4;
	public GameObject achivment_medicine_5;
	public GameObject achivment_medicine_6;
	public GameObject achivment_all_medicines;
	
	public GameObject achivment_cash_5000;
	public GameObject achivment_cash_7500;
	public GameObject achivment_cash_10000;
	public GameObject achivment_cash_20000;
	public GameObject achivment_all_coins;
	
	
	
	private Animation enter_on_screen;
	
	
	/// <summary>
	/// Set when Update starts the animation and cleared by anim_ended. Without it, Update would
	/// restart the animation every frame while the stack is non-empty.
	/// </summary>
	private bool moving_gui_achivment;
	
	void Start()
	{
		enter_on_screen = achivment_pannel.GetComponent<Animation>();
		moving_gui_achivment = false;
	}
	
	
	/// <summary>
	/// Compares evento with each fixed key and sets only the matching object active or inactive.
	/// element is not read. An unknown key changes nothing. For example, "achievement_medicine_3"
	/// with state true shows achivment_medicine_3 and leaves every other object as it was.
	/// </summary>
	public void unlock_level_achivement(string evento,string element,bool state)
	{
		
		
		if(evento == "achievement_completed_level_1")
		{	
			achivment_level_1.SetActive(state);
		}
		
		if(evento == "achievement_completed_level_2")
		{		
			achivment_level_2.SetActive(state);
		}
		
		if(evento == "achievement_completed_level_3")
		{
			achivment_level_3.SetActive(state);
		}
		
		if(evento == "achievement_completed_level_4")
		{
			achivment_level_4.SetActive(state);
		}
		
		if(evento == "achievement_completed_level_5")
		{
			achivment_level_5.SetActive(state);
		}
		
		if(evento == "achievement_completed_level_6")
		{
			achivment_level_6.SetActive(state);
		}
		
		if(evento == "achievement_completed_level_7")
		{
			achivment_level_7.SetActive(state);
		}
		
		if(evento == "achievement_completed_all_levels_done")
		{
			achivment_level_all_done.SetActive(state);
		}
		
		if(evento == "achievement_completed_perfect_level_1")
		{
			achivment_perfect_level_1.SetActive(state);
		}
		
		if(evento == "achievement_completed_perfect_level_2")
		{
			achivment_perfect_level_2.SetActive(state);
		}
		
		if(evento == "achievement_completed_perfect_level_3")
		{
			achivment_perfect_level_3.SetActive(state);
		}
		
		if(evento == "achievement_completed_perfect_level_4")
		{
			achivment_perfect_level_4.SetActive(state);
		}
		
		if(evento == "achievement_completed_perfect_level_5")
		{
			achivment_perfect_level_5.SetActive(state);
		}
		
		if(evento == "achievement_completed_perfect_level_6")
		{
			achivment_perfect_level_6.SetActive(state);
		}
		
		if(evento == "achievement_completed_perfect_level_7")
		{
			achivment_perfect_level_7.SetActive(state);
		}
		
		if(evento == "achievement_completed_perfect_all")
		{
			achivment_perfect_all_levels.SetActive(state);
		}
		
		if(evento == "achievement_5000_of_gold")
		{
			achivment_cash_5000.SetActive(state);
		}
		
		if(evento == "achievement_7500_of_gold")
		{
			achivment_cash_7500.SetActive(state);
		}
		
		if(evento == "achievement_10000_of_gold")
		{
			achivment_cash_10000.SetActive(state);
		}
		
		if(evento == "achievement_20000_of_gold")
		{
			achivment_cash_20000.SetActive(state);
		}
		
		if(evento == "achievement_medicine_1")
		{
			achivment_medicine_1.SetActive(state);
		}
		
		if(evento == "achievement_medicine_2")
		{
			achivment_medicine_2.SetActive(state);
		}
		
		if(evento == "achievement_medicine_3")
		{
			achivment_medicine_3.SetActive(state);
		}
		
		if(evento == "achievement_medicine_4")
		{
			achivment_medicine_4.SetActive(state);
		}
		
		if(evento == "achievement_medicine_5")
		{
			achivment_medicine_5.SetActive(state);
		}
		
		if(evento == "achievement_medicine_6")
		{
			achivment_medicine_6.SetActive(state);
		}
		
		if(evento == "achievement_medicine_all")
		{
			achivment_all_medicines.SetActive(state);
		}
		
		
	}
	
	
	void Update()
	{
			// Both conditions are needed: a popup starts only when one is waiting and none is
			// already playing.
			if(achivment.Count != 0 && !moving_gui_achivment)
			{
				enter_on_screen.Play();
				moving_gui_achivment = true;
			}
	}
	
	public void anim_ended()
	{
		// Passes the same name key used to show the item, so the same object is hidden again.
		unlock_level_achivement(aux_achivment.name,aux_achivment.code, false);
		aux_achivment = null;
		moving_gui_achivment = false;
	}
	
	public void anim_started()
	{
		// Expects a non-empty stack, which Update ensures before it plays the animation. Pop on an
		// empty Stack throws InvalidOperationException.
		aux_achivment = achivment.Pop();
		unlock_level_achivement(aux_achivment.name,aux_achivment.code, true);
	}
	

}
