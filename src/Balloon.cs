/*
 * Sizes, layers and moves a single NGUI balloon sprite. Start resolves the sprite, caches
 * transforms and picks a random sprite from the atlas. Each Update sets draw depth from size,
 * rescales when the screen resolution or size changes, and, when moveAndDie is set, rises at a
 * speed relative to screen height and destroys itself above the top of the screen.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Balloon : MonoBehaviour
{
    public UIFilledSprite sprite;
    
    public bool changeSprite;
    public bool moveAndDie;

    public float speed = 10;
    public float size  = 10;
    
    private Vector2 screenRes;

    private float _balloonSize;

    private float adjust = 1.0f;

    private Transform trans;
    private Transform spriteTrans;
    
    // Use this for initialization
    private void Start()
    {
        if (!sprite)
        {
            sprite = GetComponentInChildren<UIFilledSprite>();
        
            if (!sprite)
            {
                // Disabling before throwing keeps Update, which reads sprite without a check, from
                // running every frame.
                enabled = false;
                throw new MissingReferenceException("Sprite must not be empty!");
            }
        }
        
        trans   = this.transform;
        spriteTrans  = sprite.transform;

        SetRandomBalloonColor();
    }
    
    public void SetRandomBalloonColor()
    {
        if (sprite)
        {
            // Random.Range with int bounds excludes the maximum, so any atlas entry can be chosen.
            int indx = Random.Range(0, sprite.atlas.spriteList.Count);
            sprite.spriteName      = sprite.atlas.spriteList[indx].name;
            spriteTrans     = sprite.transform;
        }
    }
    
    public void ShowHide(bool doShow)
    {
        if (sprite)
        {
            sprite.gameObject.SetActive(doShow);
        }
    }

    // Update is called once per frame
    private void Update()
    {
        // Larger balloons get a higher NGUI depth, so they draw over smaller ones.
        sprite.depth = (int)size;

    	if (changeSprite)
        {
            SetRandomBalloonColor();
            changeSprite = false;
        }
        
        if (Utils.IsScreenResolutionChanged(ref screenRes) || size != _balloonSize)
        {
            _balloonSize = size;

            adjust = UIRoot.GetPixelSizeAdjustment(gameObject);
            // Guards against a near-zero adjustment, which would shrink the balloon to nothing.
            if (adjust < 0.1)
            {
                adjust = 1.0f;
            }

            // Makes the balloon size percent of the screen height. For example, height 1000,
            // adjust 1, size 20 and a sprite scale y of 100 give s = 2, which renders at 200, or
            // 20%. The z offset is -size/100, e.g. -0.2 for size 20.
            float s = ((Screen.height*adjust * size / 100.0f)) / spriteTrans.localScale.y;
        
            trans.localScale     = new Vector3(s, s, 1);
            trans.localPosition  = new Vector3(trans.localPosition.x, trans.localPosition.y,
                                              -size/100.0f);
        }
        
        if (moveAndDie)
        {
            // speed is percent of screen height per second, e.g. 80 on a 1000-high screen rises
            // 800 per second.
            trans.localPosition = new Vector3(trans.localPosition.x,
                                              trans.localPosition.y + (Screen.height*speed * adjust/100.0f) * Time.deltaTime,
                                              trans.localPosition.z);
            
            float pixelAdjust       = UIRoot.GetPixelSizeAdjustment(gameObject);
            // Converts the center-based local y to a bottom-based value and subtracts the
            // balloon's rendered height. The balloon is destroyed once that passes 110% of the
            // screen height.
            float yy = Screen.height*pixelAdjust/2 + trans.localPosition.y - spriteTrans.localScale.y*trans.localScale.y;
            if (yy > Screen.height*pixelAdjust*1.1f)
            {
                Destroy (gameObject);
            }
        }
    }
}
