/*
 * Turns a click on this object into a timed "press": optional click sound, hiding myHelp,
 * disabling the 2D collider, a scale tween, then a message to OJCallback. Press starts the chain,
 * PressUp runs when the first tween ends or after timeEff, and CallBack finishes it. With
 * PressInUI set, OnMouseDown records the start point and OnMouseUp decides whether to press;
 * otherwise OnMouseUpAsButton presses directly. Every mouse handler does nothing while
 * Time.timeScale is 0.
 */
using UnityEngine;
using Holoville.HOTween;

[RequireComponent(typeof(AudioSource))]
public class TweenPress : MonoBehaviour 
{
	public enum ScaleType
	{
		ScaleIn_Out,
		ScaleOut,
		None
		
	}
	public bool PressInUI;
	public bool EnableCallback;
	public bool DisableCollider;
	public bool DisableAnimator;
	
	public ScaleType scaleType;
	public GameObject OJCallback;	
	public string MessageCallback;
	public float timeEff;
	/// <summary>
	/// Blocks a second Press until PressUp clears it.
	/// </summary>
	private bool IsPress = false;
	
	
	public bool PlaySoundClick;
	public AudioClip audioclick;
	
	public GameObject myHelp;
	
	
	public Transform Min_x;
	public Transform Max_x;
	public Transform Min_Y;
	public Transform Max_Y;		
	public bool CheckTouchByX;
	public bool CheckTouchByY;
	
	private Vector3 BeginTouch;
	private Vector3 EndTouch;
	
	void Start()
	{
	}
	void OnMouseUpAsButton()
	{		
		if(Time.timeScale == 0)
			return;
		
		if(GetComponent<TweenPress>().enabled == false)
			return;
		if(DisableAnimator)
		{			
			GetComponent<Animator>().enabled = false;
		}	
		if(PressInUI == false)
		{
			Press();
		}
	}
	void OnMouseDown()
	{
		if(Time.timeScale == 0)
			return;
		if(DisableAnimator)
		{			
			GetComponent<Animator>().enabled = false;
			// Resets rotation as well, so the tween starts from an upright pose once the animator
			// stops driving it.
			transform.rotation = Quaternion.Euler(Vector3.zero);
		}
		if(PressInUI == true)
		{
			BeginTouch = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}
	}
	void OnMouseUp()
	{
		if(Time.timeScale == 0)
			return;
		if(GetComponent<TweenPress>().enabled == false)
			return;
		
		if(PressInUI == true)
		{
			if(CheckTouchByX)
			{
				// Only the start point is checked against the bounds, so a touch may end outside
				// them.
				if(BeginTouch.x < Min_x.position.x)
					return;
				if(BeginTouch.x > Max_x.position.x)
					return;
			}
			if(CheckTouchByY)
			{
				if(BeginTouch.y < Min_Y.position.y)
					return;
				if(BeginTouch.y > Max_Y.position.y)
					return;
			}
			
			EndTouch = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// For example, a start at (0,0) and an end at (0.3,0.2) is about 0.36 apart and
			// presses, while (0.5,0) is a drag and does not.
			if(Mathf.Abs(Vector3.Distance(BeginTouch,EndTouch)) <= 0.4f)
			{
				Press();
			}
		}
	}
	
			
	void FinishTweenPress()
	{
		IsPress = false;
	}	
	
	
	public void PlayAudio()
	{
		// GetInt returns 0 for a missing key, so sound plays until "IsSound" is set to another
		// value.
		if(PlayerPrefs.GetInt("IsSound") == 0  && audioclick != null && GetComponent<AudioSource>().isPlaying == false)
		{
			GetComponent<AudioSource>().clip = audioclick;
			GetComponent<AudioSource>().volume = 1;
			GetComponent<AudioSource>().loop = false;
			GetComponent<AudioSource>().Play();
		}
	}
	
	
	public void Press()
	{
		if(IsPress == false)
		{	
			if(PlaySoundClick)
			{
				PlayAudio();
			}
			IsPress = true;
			if(myHelp != null)
			{
				myHelp.SetActive(false);
			}			
			if(DisableCollider)
			{			
				GetComponent<Collider2D>().enabled = false;
			}
			if(scaleType == ScaleType.ScaleIn_Out)
			{
				TweenParms parms = new TweenParms();
				
				parms.Prop("localScale", new Vector3(0.8f,0.8f,1f));				
				HOTween.To(transform, timeEff, parms).ApplyCallback(CallbackType.OnComplete, PressUp);
			}
			else if(scaleType == ScaleType.ScaleOut)
			{
				TweenParms parms = new TweenParms();
				
				parms.Prop("localScale", new Vector3(1.1f,1.1f,1f));				
				HOTween.To(transform, timeEff, parms).ApplyCallback(CallbackType.OnComplete, PressUp);
			}
			else
			{
				// With no tween, PressUp runs after timeEff and CallBack after another timeEff.
				Invoke("PressUp",timeEff);
			}
		}
	}
	
	void PressUp()
	{
		IsPress = false;
		if(scaleType == ScaleType.ScaleIn_Out)
		{
			TweenParms parms = new TweenParms();
			
			parms.Prop("localScale", new Vector3(1f,1f,1f));			
			HOTween.To(transform, timeEff, parms).ApplyCallback(CallbackType.OnComplete, CallBack);
		}
		else
		{
			// ScaleOut takes this path, so its 1.1 scale is not tweened back.
			Invoke("CallBack",timeEff);
		}
	}
	
	void CallBack()
	{		
		FinishTweenPress();
		if(EnableCallback)
		{
			// DontRequireReceiver means a missing method on the target raises no error.
			OJCallback.SendMessage(MessageCallback, SendMessageOptions.DontRequireReceiver);
		}
	}
}
