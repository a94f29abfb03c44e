using UnityEngine;

/// <summary>
/// Runs in edit mode so the sprite follows isFilled in the editor too.
/// </summary>
[ExecuteInEditMode]
public class Star : MonoBehaviour 
{
    public    bool                  isFilled = true;
    public    AudioClip             starSoundFilled;
    public    AudioClip             starSoundEmpty;
    public    bool                  playSound = true;

    public    UIFilledSprite        starImage;
    /// <summary>
    /// Both flags start true, so the sprite name is first written when isFilled becomes false.
    /// </summary>
    bool                            _isFilled = true;

    // Use this for initialization
    void Start ()
    {
        starImage = GetComponentInChildren<UIFilledSprite>();
    }

    public void PlayStarSound()
    {
        if (playSound)
        {    
            // The sound follows the current isFilled. With no clip for that state, nothing plays.
            if ((isFilled) && starSoundFilled)
            {
                Utils.PlaySound(starSoundFilled);
            }
            if ((!isFilled) && starSoundEmpty)
            {
                Utils.PlaySound(starSoundEmpty);
            }
        }
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (_isFilled != isFilled)
        {
            _isFilled = isFilled;
            starImage.spriteName = isFilled ? "star_filled" : "star_empty";
        }
    }
}
