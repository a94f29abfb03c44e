/*
 * A card-set button in the main menu. On Start it loads its CardSetInfo by id and its spoken-name
 * clip for the current language. A press plays the button animation and fades the set's name into
 * the hint label. The name sound plays only if the press is held past touchDeltaTime. A quick
 * release counts as a click: it stores the card set id and the drag camera's X position in Params,
 * waits for the animation to finish, then opens the card scene.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class MainMenuItem : MonoBehaviour
{
	public UILabel labelHint = null;
	public AudioClip clickSound = null;
	public AudioClip cardSetNameSound = null;
	public string cardSetId;
	/// <summary>
	/// Setting this true makes LateUpdate reload the card set info and sound once, then clear the
	/// flag.
	/// </summary>
	public bool updateCardSetInfo = false;
	public CardSetInfo cardSetInfo = null;
	
	public float touchDeltaTime = 0.8f; // Touch time shorter than X sec is a click, longer is a drag
	/// <summary>
	/// Real time of the latest press, used both to tell clicks from long presses and to time the
	/// name sound.
	/// </summary>
	private float clicktime;
	private bool isClicked = false;
	private bool isPressed = false;
	private bool isDragged = false;
	/// <summary>
	/// Shared with every running SetLabelHint coroutine, so a new press also extends the wait loop
	/// of one already running.
	/// </summary>
	private float waitTime;

//-------------------------------------------------------------------------
void Start()
{
	VkApi.GoImmersiveMode(true);
	UpdateCardSetInfo();
}
//-------------------------------------------------------------------------
public void UpdateCardSetInfo()
{
	updateCardSetInfo = false;
	cardSetInfo.LoadById(cardSetId);
	string soundPath = cardSetInfo.resourcePath + "/" + Language.CurrentLanguage() + "/Names/" + cardSetInfo.resourcePath;
	cardSetNameSound = Resources.Load(soundPath) as AudioClip;
}
//-------------------------------------------------------------------------
// Play the button animation on press and release
// Show cardset name hint on press
void OnPress(bool isPressed)
{
	// The parameter shadows the field, so "this." is needed to store the state that SetLabelHint
	// polls.
	this.isPressed = isPressed;
	
	if (enabled)
	{
		// The direction passed is !isPressed: false on press and true on release.
		StartCoroutine(PlayAnimation(!isPressed));
		if (isPressed)
		{
			clicktime = Time.realtimeSinceStartup;
			isDragged = false;
		}

		if (isPressed && labelHint && cardSetInfo.name != string.Empty)
		{
			StartCoroutine(SetLabelHint(cardSetInfo.name));
		} 
	}
}
//-------------------------------------------------------------------------
void OnDrag(Vector2 delta) { if (enabled) isDragged = true; }
//-------------------------------------------------------------------------
IEnumerator SetLabelHint(string str)
{
	// Hint stays up to 3.2 s after the press, e.g. a press at 10.0 keeps it until 13.2 unless
	// another label text replaces it.
	waitTime = Time.realtimeSinceStartup + 3 + 0.2f;
	if (labelHint.text == str)
		yield break;
	MyTweenAlpha.Begin(labelHint.gameObject, 0.1f, 1.0f, 0.0f);
	yield return new WaitForSeconds(0.1f);
	labelHint.text = str;
	MyTweenAlpha.Begin(labelHint.gameObject, 0.1f, 0.0f, 1.0f);
	// Wait max 3 secs for button release
	bool isSoundPlayed = false;
	// The loop ends early when another button puts its own text into the shared label.
	while (waitTime > Time.realtimeSinceStartup && labelHint.text == str)
	{
		// A long press (e.g. held 0.9 s with touchDeltaTime 0.8) plays the name sound once per
		// coroutine.
		if (!isSoundPlayed && Time.realtimeSinceStartup - clicktime > touchDeltaTime && isPressed)
		{
			isSoundPlayed = true;
			Utils.PlaySound(cardSetNameSound);
		}
		yield return 0;
	}
	if (labelHint.text != str)
		yield break;	// Protect from the situation when label text is already changed
	MyTweenAlpha.Begin(labelHint.gameObject, 0.1f, 1.0f, 0.0f);
	yield return new WaitForSeconds(0.1f);
	if (labelHint.text != str)
		yield break;	// Protect from the situation when label text is already changed
	labelHint.text = Language.Get("SELECT_ALBUM");
	MyTweenAlpha.Begin(labelHint.gameObject, 0.1f, 0.0f, 1.0f);
}
//-------------------------------------------------------------------------
IEnumerator PlayAnimation(bool forward)
{
	// Waits for any running animation so that the press and release animations do not cut each
	// other off.
	while (GetComponent<Animation>() && GetComponent<Animation>().isPlaying)
		yield return 0;
	
	if (!isClicked) // Don't run animation again after button was clicked
		Utils.PlayAnimation(GetComponent<Animation>(), string.Empty, forward);
}
//-------------------------------------------------------------------------
void OnClick()
{
	// Don't run when dragging
	if (enabled && Time.realtimeSinceStartup - clicktime < touchDeltaTime)
	{
		// After a click, PlayAnimation skips further animations.
		isClicked = true;
		if (clickSound != null) 
			NGUITools.PlaySound(clickSound);
		// Released within touchDeltaTime of the press, e.g. 0.5 s < 0.8 s, counts as a click;
		// longer holds are treated as drags or long presses.
		StartCoroutine(LoadLevelNow());
	}
}
//-------------------------------------------------------------------------
IEnumerator LoadLevelNow()
{
	// MainScreenInit reads CameraPosX on its Start to restore the scroll position.
	Params.Put("CardSet", cardSetId);
	MyDragCamera dcam = GetComponent<MyDragCamera>();
	if (dcam && dcam.draggableCamera && dcam.draggableCamera.GetComponent<Camera>())
		Params.Put("CameraPosX", dcam.draggableCamera.GetComponent<Camera>().transform.localPosition.x);

	// Drawback: doesn't load instantly, have to wait until animation will end
	while (GetComponent<Animation>() && GetComponent<Animation>().isPlaying)
		yield return 0;
	Levels.SelectLevel( (int)Levels.LevelID.CardScene );
}
//-------------------------------------------------------------------------
void LateUpdate()
{
	if (updateCardSetInfo)
		UpdateCardSetInfo();
}

}; // class
