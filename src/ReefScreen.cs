/*
 * Full-screen fader kept as a static singleton: Awake registers the instance and fills missing
 * references, and the static methods forward to it. Each fade tweens a CanvasGroup's alpha with
 * LeanTween and returns a Fader whose isDone is set when the tween ends, just before the optional
 * callback runs. The raycaster is switched on while a cover shows; fade-in and white-in switch it
 * off when they finish.
 */
using UnityEngine;
using System;

public class ReefScreen : MonoBehaviour {
	static ReefScreen __this;

	public CanvasGroup image;
	public CanvasGroup whiteImage;
	#pragma warning disable 0649
	public UnityEngine.UI.GraphicRaycaster raycaster;
	#pragma warning restore 0649
	public bool isFadeOut;
	
	public bool isWhiteOut;

	public GameObject loading;
	
	/// <summary>
	/// Returns false when no instance is registered, for example before Awake or after OnDestroy.
	/// </summary>
	public static bool IsFadeOut(){
		if(__this == null){
			return false;
		}
		
		return __this.isFadeOut;
	}

	public static Fader FadeIn( float time, Action callback = null){
		return __this.__FadeIn(time, callback);
	}
	
	public static Fader FadeOut( float time, Action callback = null){
		return __this.__FadeOut(time, callback);
	}
	
	/// <summary>
	/// The callback-only overloads use a 0.5 second duration.
	/// </summary>
	public static Fader FadeIn( Action callback = null ){
		return FadeIn( 0.5f, callback );
	}
	
	public static Fader FadeOut( Action callback = null){
		return FadeOut( 0.5f, callback );
	}

	public static Fader WhiteIn( float time, Action callback = null){
		return __this.__WhiteIn(time, callback);
	}
	
	public static Fader WhiteOut( float time, Action callback = null){
		return __this.__WhiteOut(time, callback);
	}

	public static void ScreenOn() {
		__this.__ScreenOn();
	}
	
	public static void ScreenOut() {
		__this.__ScreenOut();
	}

	void Awake () {
		__this = this;

		if(image == null) {
			// Falls back to the first CanvasGroup on this object or its children when none is
			// assigned.
			image = GetComponentInChildren<CanvasGroup>();
			Debug.Assert(image != null);
		}
		
		if(raycaster == null) {
			raycaster = GetComponent<UnityEngine.UI.GraphicRaycaster>();
		}
	}
	
	void FixedUpdate () {
		if(image == null) {
			return;
		}
	}
	
	void OnDestroy() {
		__this = null;
	}

	Fader __FadeIn( float time, Action callback = null){
		isFadeOut = false;

		__SetActive(true);
		// Fade-in also hides the loading object; fade-out leaves it as it is.
		loading.SetActive(false);

		Fader fader = new Fader();

		// Starts fully covered and tweens alpha from 1 down to 0 over time seconds.
		image.alpha = 1;
		LeanTween.value( gameObject, 1, 0, time)
		.setOnUpdate((float val)=>{
			image.alpha = val;
		})
		.setOnComplete(()=>{
			// Fade-in turns the raycaster off when done; fade-out's completion does not, leaving
			// it on with the cover at alpha 1.
			__SetActive(false);
			fader.isDone = true;
			if(callback != null){
				callback();
			}
		});
		
		return fader;
	}

	Fader __FadeOut( float time, Action callback = null){
		isFadeOut = true;

		__SetActive(true);

		Fader fader = new Fader();

		image.alpha = 0;
		LeanTween.value( gameObject, 0, 1, time)
		.setOnUpdate((float val)=>{
			image.alpha = val;
		})
		.setOnComplete(()=>{
			fader.isDone = true;
			if(callback != null){
				callback();
			}
		});
		
		return fader;
	}

	/// <summary>
	/// White fades mirror the black ones on whiteImage, setting isWhiteOut instead of isFadeOut and
	/// leaving the loading object alone.
	/// </summary>
	Fader __WhiteIn( float time, Action callback = null){
		isWhiteOut = false;
		
		__SetActive(true);

		Fader fader = new Fader();
		
		whiteImage.alpha = 1;
		LeanTween.value( gameObject, 1, 0, time)
			.setOnUpdate((float val)=>{
				whiteImage.alpha = val;
			})
			.setOnComplete(()=>{
				__SetActive(false);
				fader.isDone = true;
				if(callback != null){
					callback();
				}
			});
		
		return fader;
	}
	
	Fader __WhiteOut( float time, Action callback = null){
		isWhiteOut = true;
		
		__SetActive(true);

		Fader fader = new Fader();

		whiteImage.alpha = 0;
		LeanTween.value( gameObject, 0, 1, time)
			.setOnUpdate((float val)=>{
				whiteImage.alpha = val;
			})
			.setOnComplete(()=>{
				fader.isDone = true;
				if(callback != null){
					callback();
				}
			});
		
		return fader;
	}

	/// <summary>
	/// Instant forms with no tween or Fader: ScreenOut covers at full alpha, while ScreenOn clears
	/// the cover, hides loading and turns the raycaster off.
	/// </summary>
	void __ScreenOut() {
		isFadeOut = true;
		
		image.alpha = 1;
		__SetActive(true);
	}
	
	void __ScreenOn() {
		isFadeOut = false;
		
		image.alpha = 0;
		__SetActive(false);
		loading.SetActive(false);
	}

	void __SetActive( bool val ){
		raycaster.enabled = val;
	}
}
