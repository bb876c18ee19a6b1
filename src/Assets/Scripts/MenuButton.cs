/*
 * A pointer press restarts the "buttonPress" DOTween animation on this object; a pointer release
 * does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class MenuButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
 
	public void OnPointerDown(PointerEventData ped) {
		
		transform.GetComponent<DOTweenAnimation>().DORestartById("buttonPress");
			
	}
	
	public void OnPointerUp(PointerEventData ped) {
	
	}
	
}
