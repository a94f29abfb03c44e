using UnityEngine;
using System.Collections.Generic;

// The study-cards level: the chosen album's cards (Params "CardSet") laid out a screen apart as
// children of this object; the drag camera's spring brings the selected card to the screen.
// Only the selected card and its neighbours keep their resources loaded.
public class CardSelector : MonoBehaviour
{
	public enum SelectionEffect
	{
		Spring,							//the spring starts at the drag's current speed
		SpringSpeedIncreasedFromZero	//the spring starts standing still and speeds up
	}

	public StudyCard cardPrefab;
	public MyDraggableCamera draggableCamera;
	public float increaseSpeedTime = 0.5f;	//secs until the spring runs at full speed

	private List<StudyCard> cards = new List<StudyCard>();
	private int selectedIndex;
	private Vector2 savedScreenResolution;

	public StudyCard selectedCard
	{
		get
		{
			return cards.Count > 0 ? cards[selectedIndex] : null;
		}
	}


	//------------------------------------------------
	private void Start()
	{
		if (!cardPrefab || !draggableCamera)
		{
			Debug.LogError("CardSelector: cardPrefab and draggableCamera must be set");
			return;
		}
		CardSetInfo cardSetInfo = new CardSetInfo(Params.Get<string>("CardSet"));
		int first = 0;
		for (int i = 0; i < cardSetInfo.cardSet.Length; i++)
		{
			StudyCardInfo info = cardSetInfo.cardSet[i];
			if (!info.IsCardAvailableForCurrentLanguage)
			{
				continue;
			}
			if (i <= cardSetInfo.autoScrollIdx)
			{
				first = cards.Count;
			}
			StudyCard card = Object.Instantiate(cardPrefab);
			card.gameObject.name = info.resName;
			card.transform.parent = transform;
			card.resourcePath = cardSetInfo.resourcePath;
			card.info = info;
			cards.Add(card);
		}
		selectedIndex = first;
		Utils.IsScreenResolutionChanged(ref savedScreenResolution);
		Layout();
	}


	//------------------------------------------------
	private void LateUpdate()
	{
		if (cards.Count > 0 && Utils.IsScreenResolutionChanged(ref savedScreenResolution))
		{
			Layout();
		}
	}


	//------------------------------------------------
	// Cards one screen width apart, each filling the screen; the camera on the selected one
	private void Layout()
	{
		float width = Screen.width * UIRoot.GetPixelSizeAdjustment(gameObject);
		for (int i = 0; i < cards.Count; i++)
		{
			Transform tr = cards[i].transform;
			tr.localPosition = new Vector3(i * width, 0, tr.localPosition.z);
			cards[i].ApplyFullScreen();
		}
		if (cards.Count > 0)
		{
			draggableCamera.rootForBounds = selectedCard.transform;
			draggableCamera.ConstrainToBoundsForce(true);
		}
		LoadNearCards();
	}


	//------------------------------------------------
	// From the drag camera: on release the card the drag ends on is selected
	public void Press(bool isPressed)
	{
		if (!isPressed && cards.Count > 0)
		{
			Select(NearestCardIndex(), SelectionEffect.Spring);
		}
	}


	//------------------------------------------------
	public void SelectNext(bool forward, SelectionEffect effect)
	{
		int index = selectedIndex + (forward ? 1 : -1);
		if (index >= 0 && index < cards.Count)
		{
			Select(index, effect);
		}
	}


	//------------------------------------------------
	private void Select(int index, SelectionEffect effect)
	{
		if (!draggableCamera)
		{
			return;
		}
		selectedIndex = index;
		Vector2 speedStartLimit = effect == SelectionEffect.Spring ? draggableCamera.currentSpeed : Vector2.zero;
		draggableCamera.currentMomentum = Vector2.zero;
		draggableCamera.rootForBounds = selectedCard.transform;
		draggableCamera.ConstrainToBounds(false, speedStartLimit, increaseSpeedTime);
		LoadNearCards();
	}


	//------------------------------------------------
	private int NearestCardIndex()
	{
		float x = draggableCamera.transform.position.x;
		int nearest = selectedIndex;
		float minDistance = float.MaxValue;
		for (int i = 0; i < cards.Count; i++)
		{
			float distance = Mathf.Abs(cards[i].transform.position.x - x);
			if (distance < minDistance)
			{
				minDistance = distance;
				nearest = i;
			}
		}
		return nearest;
	}


	//------------------------------------------------
	// The selected card and its neighbours loaded, the others unloaded
	private void LoadNearCards()
	{
		bool isUnloaded = false;
		for (int i = 0; i < cards.Count; i++)
		{
			bool isNear = Mathf.Abs(i - selectedIndex) <= 1;
			if (isNear && !cards[i].isLoaded)
			{
				cards[i].Load();
			}
			else if (!isNear && cards[i].isLoaded)
			{
				cards[i].UnLoad();
				isUnloaded = true;
			}
		}
		if (isUnloaded)
		{
			Resources.UnloadUnusedAssets();
		}
	}
}
