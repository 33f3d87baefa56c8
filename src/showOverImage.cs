/*
 * Plays the images as a slideshow. Each sprite fades in over fadeSpeed seconds, stays for
 * showSpeed seconds, then fades out, and the fade-out's kill callback shows the next sprite. After
 * the last image the object is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;


public class showOverImage : MonoBehaviour
{
	public List<Sprite> images = new List<Sprite>();
	Image myImage;
	int index;
	public float fadeSpeed;
	public float showSpeed;
	// Use this for initialization
	void Start () {
		showImage ();
	}

	void showImage(){
		myImage = transform.GetComponent<Image> ();

		myImage.sprite = images[index];
		myImage.SetNativeSize ();
		myImage.DOFade (0, 0);
		myImage.DOFade (1, fadeSpeed);
		timerManager.GetInstance().addTimer(showSpeed, (int timerID, object userData)=>{
			index++;
			if(index>=images.Count){
				Destroy(gameObject);
				return;
			}
			myImage.DOFade (0, fadeSpeed).OnKill(()=>{
				showImage();	
			});
			
			});
	}

	// Update is called once per frame
	void Update () {
		
	}
}
