using UnityEngine;
using System.Collections;

// One card on the screen: its picture, its name, question and own sound, its error sign and
// its animations (exam). Load() reads the card's resources, UnLoad() lets them go.
[RequireComponent(typeof(AudioSource))]
public class StudyCard : MonoBehaviour
{
	public UITexture image;			//the card's picture
	public GameObject errorSign;	//shown on a wrong answer
	public string resourcePath;		//folder of the card set under Resources
	public StudyCardInfo info;
	public bool disableCardPlay;	//a click does not play the card

	private bool _isLoaded;
	public bool isLoaded
	{
		get
		{
			return _isLoaded;
		}
	}

	private AudioClip nameSound;
	private AudioClip questionSound;
	private AudioClip cardSound;
	private bool isMarkedAsError;
	private bool isSequencePlaying;		//PlayNameSound is still to play something
	private bool skipCardSound;			//StopPlayAnimalSound came while the name was playing
	private AudioSource _audioSource;

	private AudioSource audioSource
	{
		get
		{
			if (!_audioSource)
			{
				_audioSource = GetComponent<AudioSource>();
			}
			return _audioSource;
		}
	}


	//------------------------------------------------
	// Picture "<resourcePath>/Images/<resName>"; sounds "<resourcePath>/<lang>/Names/<resName>",
	// "<resourcePath>/<lang>/Questions/<resName>" and "<resourcePath>/Sounds/<resName>".
	// What is missing stays empty.
	public void Load()
	{
		if (info == null || string.IsNullOrEmpty(info.resName))
		{
			return;
		}
		string lang = Language.CurrentLanguage().ToString();
		string res = info.resName;
		if (image)
		{
			image.material = null;
			image.mainTexture = Resources.Load(resourcePath + "/Images/" + res) as Texture2D;
		}
		nameSound = Resources.Load(resourcePath + "/" + lang + "/Names/" + res) as AudioClip;
		questionSound = Resources.Load(resourcePath + "/" + lang + "/Questions/" + res) as AudioClip;
		cardSound = Resources.Load(resourcePath + "/Sounds/" + res) as AudioClip;
		_isLoaded = true;
		ApplyAspectFactor();
	}


	//------------------------------------------------
	public void UnLoad()
	{
		StopSounds();
		DisplayErrorSign(false);
		if (image)
		{
			image.mainTexture = null;
			image.uvRect = new Rect(0, 0, 1, 1);
		}
		if (audioSource)
		{
			audioSource.clip = null;
		}
		nameSound = null;
		questionSound = null;
		cardSound = null;
		_isLoaded = false;
	}


	//------------------------------------------------
	public void PlayAnimation(string name, bool forward)
	{
		Utils.PlayAnimation(GetComponent<Animation>(), name, forward);
	}


	//------------------------------------------------
	public bool IsAnimationPlaying()
	{
		Animation anim = GetComponent<Animation>();
		return anim && anim.isPlaying;
	}


	//------------------------------------------------
	public void PlayQuestionSound()
	{
		StopSounds();
		Utils.PlaySound(questionSound, 1, 1, audioSource);
	}


	//------------------------------------------------
	// The card's name (when name), then its own sound (when sound)
	public void PlayNameSound(bool name, bool sound)
	{
		StopSounds();
		if (gameObject.activeInHierarchy)
		{
			StartCoroutine(_PlayNameSound(name ? nameSound : null, sound ? cardSound : null));
		}
	}


	//------------------------------------------------
	private IEnumerator _PlayNameSound(AudioClip first, AudioClip second)
	{
		isSequencePlaying = true;
		skipCardSound = false;
		if (first)
		{
			Utils.PlaySound(first, 1, 1, audioSource);
			while (audioSource.isPlaying)
			{
				yield return 0;
			}
		}
		if (second && !skipCardSound)
		{
			Utils.PlaySound(second, 1, 1, audioSource);
		}
		isSequencePlaying = false;
	}


	//------------------------------------------------
	// True while the name or the card's sound plays
	public bool IsPlaying()
	{
		return isSequencePlaying || (audioSource && audioSource.isPlaying);
	}


	//------------------------------------------------
	// Stops the card's own sound (and, while the name plays, the sound that would follow it)
	public void StopPlayAnimalSound()
	{
		skipCardSound = true;
		if (audioSource && audioSource.isPlaying && cardSound && audioSource.clip == cardSound)
		{
			audioSource.Stop();
		}
	}


	//------------------------------------------------
	public void DisplayErrorSign(bool show)
	{
		isMarkedAsError = show;
		if (errorSign)
		{
			errorSign.SetActive(show);
		}
	}


	//------------------------------------------------
	public bool IsCardAlreadyMarkedAsError()
	{
		return isMarkedAsError;
	}


	//------------------------------------------------
	// The picture covers the whole screen (of the card's own scale) and keeps its proportions
	public void ApplyFullScreen()
	{
		if (image)
		{
			float adjustment = UIRoot.GetPixelSizeAdjustment(gameObject);
			Transform tr = image.transform;
			tr.localScale = new Vector3(Screen.width * adjustment, Screen.height * adjustment, tr.localScale.z);
			image.MarkAsChanged();
		}
		ApplyAspectFactor();
	}


	//------------------------------------------------
	// The part of the picture shown: the screen's aspect (at most imageCenter.z when z > 0; the
	// picture is stretched beyond it), cut from the picture around the centre of interest
	// (imageCenter.x, y: percent of half the picture from its middle), kept inside the picture.
	public void ApplyAspectFactor()
	{
		if (!image)
		{
			return;
		}
		Rect uv = new Rect(0, 0, 1, 1);
		Texture tex = image.mainTexture;
		if (tex && tex.width > 0 && tex.height > 0 && Screen.height > 0)
		{
			float texAspect = (float)tex.width / tex.height;
			float aspect = (float)Screen.width / Screen.height;
			Vector3 center = info != null ? info.imageCenter : Vector3.zero;
			if (center.z > 0)
			{
				aspect = Mathf.Min(aspect, center.z);
			}
			if (aspect >= texAspect)
			{
				uv.height = texAspect / aspect;		//cut top and bottom
			}
			else
			{
				uv.width = aspect / texAspect;		//cut left and right
			}
			uv.x = Mathf.Clamp(0.5f + center.x / 200f - uv.width / 2, 0, 1 - uv.width);
			uv.y = Mathf.Clamp(0.5f + center.y / 200f - uv.height / 2, 0, 1 - uv.height);
		}
		image.uvRect = uv;
		image.MarkAsChanged();
	}


	//------------------------------------------------
	private void StopSounds()
	{
		StopAllCoroutines();
		isSequencePlaying = false;
		if (audioSource)
		{
			audioSource.Stop();
		}
	}


	//------------------------------------------------
	// The engine stops the coroutines of an object that is switched off
	private void OnDisable()
	{
		isSequencePlaying = false;
	}


	//------------------------------------------------
	private void OnClick()
	{
		if (!disableCardPlay && _isLoaded)
		{
			PlayNameSound(true, true);
		}
	}
}
