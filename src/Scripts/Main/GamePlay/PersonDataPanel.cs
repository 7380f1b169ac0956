/*
 * Shows a chosen person's details. init fills in a copy of the person's portrait, a frame coloured
 * by rarity and a text block of stats. clear resets both, and hide and show toggle the panel by
 * scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class PersonDataPanel : MonoBehaviour
{
	Image profileImg;
	Text profileText;
	public void init(Person data){
		if (profileImg == null) {
			// Looked up on the first init call. GetComponentInChildren checks this object before
			// its children, so the first Image or Text in the hierarchy is used.
			profileImg = transform.GetComponentInChildren<Image> ();
		}
		if (profileText == null) {
			profileText = transform.GetComponentInChildren<Text> ();
		}
		clear ();
		profileImg.color = data.getRarityColor ();
		GameObject newProfile=	Instantiate (data.transform.GetChild (0).gameObject);
		newProfile.transform.SetParent (profileImg.transform,false);
		newProfile.transform.position = Vector3.zero;

		profileText.text = "Name: " + data.Name + "\n" +
		"Age: " + data.Age+ "\n" +
		"Generation: " + data.Generation + "\n" +
		"Gender: " + data.Sex+ "\n"+
		"-------------------------\n"+
		"Strength: " + CommonAPI.Round(data.Strength,1) + "\n" +
		"Intelligence: " + CommonAPI.Round(data.Intelligence,1) + "\n" +
		"Charm: " + CommonAPI.Round(data.Charisma,1);
	}

	public void clear(){
		profileText.text = string.Empty;
		profileImg.color = new Color (1, 1, 1, 0.2f);
		if (profileImg.transform.childCount > 0) {
			Destroy (profileImg.transform.GetChild (0).gameObject);
		}
		
	}
	public void hide(){
		transform.localScale = new Vector3 (0, 0, 0);
	}
	public void show(){
		transform.localScale = new Vector3 (1, 1, 1);

	}

}
