/*
 * Plays a three-star rating effect. Start hides all children and requires at least three anchor
 * transforms. ShowStars spawns one animated star per anchor, and HideStars plays the sound of each
 * existing star child. _isWorking marks a running show or hide. The showStarsNow flag in Update
 * starts a show of showStarsCount stars only when idle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Stars : MonoBehaviour 
{
    public    Star                  starPrefab;
    public    float                 delay = 1.0f;
    public    int                   showStarsCount = 3;
    public    Transform[]           starPositions;
    public    bool                  showStarsNow;

    bool                            _isWorking;
    
    // Use this for initialization
    void Start ()
    {
        Transform parent = transform;
        for (int i = parent.childCount - 1; i >= 0; --i)
        {
            Transform tran = parent.GetChild(i);
            tran.gameObject.SetActive(false);  //disable all children
        }

        // The check comes after the children are hidden; _ShowStars indexes anchors 0 to 2.
        if (starPositions.Length < 3)
        {
            throw new MissingReferenceException("starPositions - must have 3 objects");
        }
        
    }

    public bool IsWorking()
    {
        return _isWorking;
    }

    protected IEnumerator _ShowStars(float starCount, bool playSound)
    {
        // The flag is cleared in finally once the loop completes.
        _isWorking = true;
        try
        {
            for (int i = 0; i < 3; ++i)
            {
                // The cast truncates, so starCount 2.7 fills the first two stars and leaves the
                // third empty.
                Star star = CreateStar(i < (int) starCount, starPositions[i]);
                star.playSound = playSound;
                // Each star waits delay before its sound and then another second, so three stars
                // take 3 * (delay + 1) seconds.
                yield return new WaitForSeconds(delay);
                star.PlayStarSound();
                yield return new WaitForSeconds(1.0f);
            }
        }
        finally
        {
            _isWorking = false;
        }
    }

    public void ShowStars(float starCount, bool playSound)
    {
        // Returns at once; poll IsWorking to know when the sequence has ended.
        StartCoroutine(_ShowStars(starCount, playSound));
    }

    protected IEnumerator _HideStars(bool playSound)
    {
        _isWorking = true;
        try
        {
            Transform parent = transform;
            // Children are visited last to first; children without a Star are skipped with no
            // pause.
            for (int i = parent.childCount - 1; i >= 0; --i)
            {
                Transform tran = parent.GetChild(i);
                Star      star = tran.GetComponent<Star>();
                if (star != null)
                {
                    star.playSound = playSound;
                    star.PlayStarSound();
                    yield return new WaitForSeconds(1.0f);
                }
            }
        }
        finally
        {
            _isWorking = false;
        }
    }

    public void HideStars(bool playSound)
    {
        StartCoroutine(_HideStars(playSound));
    }

    //---------------------------------------------------------------------
    Star CreateStar(bool isFilled, Transform zeroStar)
    {
        Star star =  GameObject.Instantiate(starPrefab);
        
        star.isFilled = isFilled;
        star.transform.parent        = transform;
        // The star starts at this object's origin; its placement and scale are handed to the
        // components given the anchor below.
        star.transform.localPosition = Vector3.zero;
              
        FullScreenRelativeMove move = star.GetComponent<FullScreenRelativeMove>();
        move.zeroObject                 = zeroStar;
        move.relativePos.y              = 300f;  
        RelativeScale scale = star.GetComponent<RelativeScale>();
        scale.masterObject              = zeroStar;
        
        Animation anim = star.GetComponent<Animation>();
        anim.Play();
        return star;
    }

	// Update is called once per frame
	void Update () 
    {
        if (showStarsNow)
        {
            showStarsNow = false;

            // A request made while busy is dropped, since the flag is already cleared.
            if (!_isWorking)
            {
                ShowStars(showStarsCount, true);
            }
        }        
    }
}
