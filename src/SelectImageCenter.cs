using UnityEngine;

public class SelectImageCenter : MonoBehaviour {

    public CardSelector         cardSelector;
    public Transform            sightPrefab;
    public MyDragCamera         myDragCamera;
    public bool                 selectNow;
    public  string              imageCenterStr;
    public  string              jsonImageCenterStr;
    public  float               maxAspect;
    public  bool                generateJSON = false;
    public  string              jsonStr      = string.Empty;
    bool                        selecting;
    private Transform           sight;
    private StudyCard           card;
    private UITexture           image;

const string jsonTemplate = @"{{
	imageCopyright: {{
		imageName:	""{0}"",
		author:		""{1}"",
		license:	""{2}"",
		url:		""{3}""
	}},
    imageCenter: {{x:{4}, y:{5}, z:{6} }},
    scaleFactor: {{x:{7}, y:{8}, z:{9} }},
}}";

    string GenerateJSON(StudyCard card)
    {
        string str = string.Empty;
        // With no card the result is an empty string.
        if (card)
        {
            str = string.Format(jsonTemplate, 
                                card.info.imageCopyright.imageName, card.info.imageCopyright.author, card.info.imageCopyright.license, card.info.imageCopyright.url,
                                card.info.imageCenter.x, card.info.imageCenter.y, card.info.imageCenter.z,
                                card.info.scaleFactor.x, card.info.scaleFactor.y, card.info.scaleFactor.z
            );
        }
     
        return str;
    }

	// Use this for initialization
	void Start () {
	
        selectNow = false;
        if (!myDragCamera)
        {
            myDragCamera = GetComponent<MyDragCamera>();
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (generateJSON)
        {
            // A one-shot trigger: it is cleared so the JSON is built once per time the flag is
            // set.
            generateJSON = false;
            jsonStr      = GenerateJSON(cardSelector.selectedCard);
        }

        // A selection starts only when the selector has a card to edit.
        if (selectNow && (selecting || cardSelector && cardSelector.selectedCard))
        {
            if (!selecting)
            {
                selecting = true;
                if (myDragCamera)
                {
                    // The drag camera is switched off so clicks choose a point instead of panning.
                    myDragCamera.enabled = false;
                }
                 
                if (cardSelector && cardSelector.selectedCard)
                {
                    card     = cardSelector.selectedCard;
                    image    = card.GetComponentInChildren<UITexture>();

                    // maxAspect starts at the card's stored z, so later edits to maxAspect are
                    // seen as a difference in the else branch.
                    maxAspect = card.info.imageCenter.z;
                    card.disableCardPlay = true;
                }
                if (image)
                {
                    // The full UV rect shows the whole texture, so the center is picked on the
                    // uncropped image.
                    image.uvRect = new Rect(0, 0, 1, 1);
                }
                sight = Transform.Instantiate(sightPrefab);
                sight.parent        = myDragCamera.transform.parent;
                sight.localScale    = new Vector3(128, 128, 1);
                sight.localPosition = new Vector3(0, 0, -10);

                DisplayImageCenterStr();
            }
            else
            {
                //image positioning
                float posX = Screen.width * card.info.imageCenter.x/200f;
                float posY = Screen.height* card.info.imageCenter.y/200f;
                sight.localPosition = new Vector3(posX, posY, -10);

                // A changed maxAspect is copied into the card's z and applied at once, so the
                // aspect can be tuned live.
                if (card.info.imageCenter.z != maxAspect)
                {
                    card.info.imageCenter.z = maxAspect;
                    card.ApplyAspectFactor();
                    
                    DisplayImageCenterStr();
                }
            }
            
        }
        else
        if (selecting)
        {
            // The strings are refreshed before the card reference is cleared, because
            // DisplayImageCenterStr reads the card.
            DisplayImageCenterStr();
            selecting = false;
            if (myDragCamera)
            {
                myDragCamera.enabled = true;
            }
            card.ApplyAspectFactor();
            card.disableCardPlay = false;
            card                 = null;
            image                = null;
            UnityEngine.Object.Destroy(sight.gameObject);
            sight = null;
        }
	}

    void OnClick()
    {
        if (selecting)
        {
            // The last touch is turned into a world point through the current UI camera, then into
            // the drag camera's local space.
            Vector3 pos = myDragCamera.transform.InverseTransformPoint(UICamera.currentCamera.ScreenToWorldPoint(UICamera.lastTouchPosition));
            //convert pos>imageCenter relative to screen
            card.info.imageCenter.x = pos.x * 200f;
            card.info.imageCenter.y = pos.y * 200f;
            Debug.Log("imageCenter = " + card.info.imageCenter + " str=" + imageCenterStr);

            DisplayImageCenterStr();
        }
    }

    void DisplayImageCenterStr()
    {
        // maxAspect is clamped to 0..2, e.g. 2.5 becomes 2; while selecting, the clamped value
        // then reaches the card through the z comparison in Update.
        if (maxAspect < 0)
        {
            maxAspect = 0;
        }
        if (maxAspect > 2)
        {
            maxAspect = 2;
        }
        // The first string uses C# initializer style, with "f" copied literally after each number
        // (12.3456 gives "12.346f") and two decimals for z. The second is a JSON fragment with
        // three decimals.
        imageCenterStr = string.Format("imageCenter \t= new Vector3 {{x={0:0.000f}, y={1:0.000f}, z={2:0.00f}}}",
                                       card.info.imageCenter.x, card.info.imageCenter.y, maxAspect);
        jsonImageCenterStr = string.Format("imageCenter: {{x:{0:0.000}, y:{1:0.000}, z:{2:0.000}}},",
                               card.info.imageCenter.x, card.info.imageCenter.y, maxAspect);
    }
}
