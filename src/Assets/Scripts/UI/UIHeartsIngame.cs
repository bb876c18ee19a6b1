using UnityEngine;
using UnityEngine.UI;

public class UIHeartsIngame : MonoBehaviour {

    Text heartsText;
	// Use this for initialization
	void Start () {
        heartsText = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
        heartsText.text = PlayerController._.hearts.ToString();
	}
}
