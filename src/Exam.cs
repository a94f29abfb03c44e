/*
 * Runs one exam round over a card set. Start collects the set's cards that are available in the
 * current language, shuffled when the set asks for it, loads the localized right-answer clips and
 * starts the PlayExamCards coroutine, which drives every question. For each question, one random
 * screen slot holds the asked card and the other slots get distractors from
 * GetUniqueStudyCardInfo. The coroutine then waits until OnCardClicked writes the shared
 * clickedScreenCardIndex. After the last question it shows the set's main card, stores and shows a
 * star rating, and runs the balloon and back-button finale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Exam : MonoBehaviour
{
	//to setup in editor
	public int MaxExamCardCount = 12;
	/// <summary>
	/// Used at the end as the share of questions, in percent, that may be answered wrongly while
	/// still earning two stars; with 12 questions and 15 the limit is 12*15/100 = 1 error.
	/// </summary>
	public int twoStarFailPercent = 15;	//2 stars if this % of answers right
	/// <summary>
	/// Passed to Utils.IsTimeoutReached while waiting for a tap; each time it reports the timeout,
	/// the right card's question sound plays again.
	/// </summary>
	public int repeatQuestionSecs = 10;	//repeat question if no choice
	public float infoShowDelay = 0.8f;	//delay before showing info message
	public float infoHideDelay = 0.2f;	//delay before hiding info message
	/// <summary>
	/// Start overwrites this with every StudyCard under this object, and that order defines the
	/// slot indexes used everywhere below.
	/// </summary>
	public StudyCard[] screenCards;
	public AudioClip soundWrong;
	public AudioClip soundAward;
	public BalloonGenerator balloonGenerator;
	public Stars stars;
	/// <summary>
	/// Shown for 1.8 seconds by OnBackClick when the back button gets a short tap while it needs a
	/// long tap.
	/// </summary>
	public MyButton hintMessage;		//MyButton with hint
	/// <summary>
	/// Hidden in Start and shown only at the end of an exam rated two stars or more.
	/// </summary>
	public Transform objSocialNetwork;

	public MyLabel infoLabel;
	public UIButton infoCopyright;
	public MyButton buttonBack;

	//other stuff
	public List<AudioClip> answersRight;

	/// <summary>
	/// Each stage selects which clip MoveExamCardAnimated plays on which screen card.
	/// </summary>
	private enum ExamCardStages
	{
		ShowStudyCards,
		HideStudyCards,
		ShowRightScreenCard,
		HideRightScreenCard,
		ShowFinalScreenCard
	}

	/// <summary>
	/// Written by OnCardClicked and read and reset by PlayExamCards, which polls it once per frame.
	/// </summary>
	public int clickedScreenCardIndex = -1;	// -1 - not clicked, otherwise index of clicked card
	/// <summary>
	/// Slot that holds the asked card in the current question.
	/// </summary>
	public int rightScreenCardIndex;
	/// <summary>
	/// Position in examCardInfos of the asked card; after the last question it equals the number of
	/// questions asked, which the rating uses.
	/// </summary>
	public int currentExamCardInfoIndex;
	/// <summary>
	/// Slot skipped by the duplicate check in GetUniqueStudyCardInfo; while slots are refilled, it
	/// is the slot still showing the answered card.
	/// </summary>
	private int ignoreScreenCardIndex = -1;	//ignore this card when selecting unique card
	/// <summary>
	/// Card just asked; distractors avoid it only when the set has more cards than there are screen
	/// slots.
	/// </summary>
	private int ignoreExamCardIndex = -1;	//ignore this card when selecting unique card
	public List<StudyCardInfo> examCardInfos;
	private bool capitalLetters;
	private CardSetInfo currentCardSetInfo;
	private string cardSetId;
	/// <summary>
	/// Timestamp for the 0.5 second tap debounce in OnCardClicked.
	/// </summary>
	private float cardClickTime = -1f;
	
	
	//------------------------------------------------
	void Start()
	{
		// In debug builds the cap is 99, so up to 99 questions can be asked.
		if (Debug.isDebugBuild)
		{
			MaxExamCardCount = 99;
			Debug.LogError("MaxExamCardCount = 99");
		}
		if (objSocialNetwork)
		{
			objSocialNetwork.gameObject.SetActive(false);
		}
		// Capitals are on unless the stored setting is 0 or less.
		capitalLetters = PlayerPrefs.GetInt("CapitalLetters", 1) > 0;
		// Must run before the loop below, which reads currentCardSetInfo.resourcePath.
		FillExamCardInfoList();
		currentExamCardInfoIndex = 0;
		if (infoLabel)
		{
			infoLabel.HideInstant();
		}
		screenCards = GetComponentsInChildren<StudyCard>();
		for (int i = 0; i < screenCards.Length; i++)
		{
			SetExamCardScale(screenCards[i], 0.5f);
			// With FullScreenRelativeMove these are percents, so cards start three quarters of the
			// screen width and height away from its zero point, at half scale.
			MoveExamCard(screenCards[i], 75, 75);
			screenCards[i].resourcePath = currentCardSetInfo.resourcePath;
		}
		answersRight.Clear();
		string path = "Common/" + Language.CurrentLanguage() + "/Exam/Right";
		UnityEngine.Object[] objs = Resources.LoadAll(path, typeof(AudioClip));
		foreach (UnityEngine.Object obj in objs)
		{
			if (obj is AudioClip)
			{
				answersRight.Add(obj as AudioClip);
			}
		}

		// The back button needs a long tap to leave unless the LongTapExamExit setting is stored
		// as 0.
		bool isLongTapStartExit = PlayerPrefs.GetInt("LongTapExamExit", 1) > 0;
		SetLongTapBackButton(isLongTapStartExit);
		StartCoroutine(PlayExamCards());
	}

	
	//------------------------------------------------
	private void FillExamCardInfoList()
	{
		// The same id also forms the PlayerPrefs key for the star rating.
		cardSetId = Params.Get<string>("CardSet");
		currentCardSetInfo = new CardSetInfo(cardSetId);
		//filter by language
		examCardInfos = new List<StudyCardInfo>();
		int i;

		for (i = 0; i < currentCardSetInfo.cardSet.Length; i++)
		{
			if (currentCardSetInfo.cardSet[i].IsCardAvailableForCurrentLanguage)
			{
				examCardInfos.Add(currentCardSetInfo.cardSet[i]);
			}
		}
		// Without the flag, questions follow the card set's order.
		if (currentCardSetInfo.RandomizeCardsOnExam)
		{
			Utils.Shuffle(examCardInfos);
		}
	}
	
	
	//------------------------------------------------
	private void SetExamCardScale(StudyCard examCard, float scale)
	{
		Transform tr = examCard.transform;
		tr.localScale = new Vector3(scale, scale, scale);
	}
	
	
	//------------------------------------------------
	private void MoveExamCard(StudyCard examCard, float relX, float relY)
	{
		FullScreenRelativeMove fsrm = examCard.GetComponent<FullScreenRelativeMove>();
		fsrm.relativePos = new Vector3(relX, relY, 0); //mirrorX, mirrorY
	}
	
	
	//stage - ExamCardStages
	//find animation clips and play it by name ("Name" + <index>), return max length of selected clips
	//------------------------------------------------
	private float MoveExamCardAnimated(ExamCardStages stage)
	{
		float maxLength = 0.0f;
		for (int i = 0; i < screenCards.Length; i++)
		{
			// Default clip; in the two last stages, cards other than the right one play nothing,
			// but this clip's length still counts toward the returned maximum.
			string name = "StudyCardMove";
			StudyCard card = screenCards[i];
			switch (stage)
			{
			// Showing and hiding play the same clip, told apart only by the flag passed to
			// PlayAnimation.
			case ExamCardStages.ShowStudyCards:
				card.PlayAnimation(name, true);
				break;
			case ExamCardStages.HideStudyCards:
				card.PlayAnimation(name, false);
				break;
			case ExamCardStages.ShowRightScreenCard:
				if (i == rightScreenCardIndex)
				{
					name = "StudyCardCenter";
					card.PlayAnimation(name, true);
				}
				else
					card.PlayAnimation(name, false);
				break;
			case ExamCardStages.HideRightScreenCard:
				if (i == rightScreenCardIndex)
				{
					name = "StudyCardHide";
					card.PlayAnimation(name, true);
				}
				break;
			case ExamCardStages.ShowFinalScreenCard:
				if (i == rightScreenCardIndex)
				{
					name = "StudyCardHide";
					card.PlayAnimation(name, false);
				}
				break;
			}
			maxLength = Mathf.Max(maxLength, card.GetComponent<Animation>()[name].length);
		}
		return maxLength;
	}

	
	//------------------------------------------------
	private void UnloadExamCards()
	{
		for (int i = 0; i < screenCards.Length; i++)
		{
			screenCards[i].UnLoad();
		}
	}
	
	
	//------------------------------------------------
	private StudyCardInfo GetUniqueStudyCardInfo()
	{
		int idx;
		StudyCardInfo cardInfo = null;
		bool is_not_unique;
		do
		{
			// Picks candidates at random until one passes every check below.
			idx = UnityEngine.Random.Range(0, examCardInfos.Count);
			//few cards: the last asked card may be shown again, a single card on every screen card
			is_not_unique = (idx == currentExamCardInfoIndex || idx == ignoreExamCardIndex && examCardInfos.Count > screenCards.Length) && examCardInfos.Count >= 2;
			if (!is_not_unique)
			{
				cardInfo = examCardInfos[idx];
				// Two cards that share a resName count as the same card.
				is_not_unique = cardInfo.resName == examCardInfos[currentExamCardInfoIndex].resName;
				if (!is_not_unique)	//different exam categories
				{
					// When the asked card has an exam category, distractors from that same
					// category are rejected.
					is_not_unique = !String.IsNullOrEmpty(examCardInfos[currentExamCardInfoIndex].examCategory) &&
						examCardInfos[currentExamCardInfoIndex].examCategory == cardInfo.examCategory;
				}
				// Only when the set has at least as many cards as slots, a candidate already
				// loaded on another slot is rejected. With 3 cards and 4 slots this check is
				// skipped, so a distractor can repeat.
				if (!is_not_unique && examCardInfos.Count >= screenCards.Length)
				{
					//select unique card, other cards are not the same
					for (int screenCardIndex = 0; screenCardIndex < screenCards.Length; screenCardIndex++)
					{
						if (screenCardIndex == ignoreScreenCardIndex)
							continue;	//ignore this card
						if (screenCards[screenCardIndex].isLoaded)
						{
							if (screenCards[screenCardIndex].info.resName == cardInfo.resName)
							{
								is_not_unique = true;
								break;
							}
						}
					}
				}
			}
		} while (is_not_unique && examCardInfos.Count >= 2);
		return cardInfo;
	}


	//------------------------------------------------
	private void LoadStadyCard(int screenCardIdx, int rightScreenCardIdx)
	{
		Debug.Log("LoadStadyCard:  screenCardIdx=" + screenCardIdx + " rightScreenCardIdx=" + rightScreenCardIdx);
		// A slot that is still loaded is unloaded first, and the error is logged.
		if (screenCards[screenCardIdx].isLoaded)
		{
			//for debug
			Debug.LogError("Card is loaded!");
			screenCards[screenCardIdx].UnLoad();
		}
		// The slot matching the right index gets the asked card, and every other slot gets a
		// distractor.
		if (screenCardIdx == rightScreenCardIdx)
		{
			screenCards[screenCardIdx].info = examCardInfos[currentExamCardInfoIndex];
		}
		else
		{
			screenCards[screenCardIdx].info = GetUniqueStudyCardInfo();
		}
		screenCards[screenCardIdx].Load();
	}

	
	//------------------------------------------------
	private bool IsAnyScreenCardAnimationPlayed()
	{
		for (int i = 0; i < screenCards.Length; i++)
		{
			if (screenCards[i].IsAnimationPlaying())
			{
				return true;
			}
		}
		return false;
	}

	
	//------------------------------------------------
	private int _lastRightIdx = -1;

	//------------------------------------------------
	private IEnumerator PlayExamCards()
	{
		bool isCompleted = false;
		// Lets errorCount rise at most once per question.
		int lastErrorExamCardIndex = -1;
		int errorCount = 0;

		UnloadExamCards();
		// Frees assets left from earlier scenes before the first cards load, then waits one frame.
		Resources.UnloadUnusedAssets();
		yield return 0;
		// The next right slot is chosen one question ahead, so the refill after an answer can
		// already place the next asked card into it.
		int nextRightScreenCardIndex = UnityEngine.Random.Range(0, screenCards.Length);
		currentExamCardInfoIndex = 0;
		do
		{
			Debug.Log("****************************************");
			clickedScreenCardIndex = -1;
			rightScreenCardIndex = nextRightScreenCardIndex;
			nextRightScreenCardIndex = UnityEngine.Random.Range(0, screenCards.Length);

			// -1 makes every loaded slot count in the duplicate check.
			ignoreScreenCardIndex = -1; // load all available cards
			// Only empty slots load; from the second question on, the refill has already filled
			// every slot except the one that held the last answer.
			for (int i = 0; i < screenCards.Length; i++)
			{
				if (!screenCards[i].isLoaded)
				{
					LoadStadyCard(i, rightScreenCardIndex);
				}
			}
			MoveExamCardAnimated(ExamCardStages.ShowStudyCards);
			while (IsAnyScreenCardAnimationPlayed())
			{
				yield return 0;
			}

			// Far in the past, as the start value for the question repeat timer.
			float startTime = -1000;
			while (true)
			{
				//wait right card to be selected and play question each repeatQuestionSecs seconds
				while (clickedScreenCardIndex < 0)
				{
					if (Utils.IsTimeoutReached(ref startTime, repeatQuestionSecs))
					{
						screenCards[rightScreenCardIndex].PlayQuestionSound();
					}
					yield return 0;
				}
				// A wrong tap plays the wrong sound and marks that slot once, then the wait starts
				// again.
				if (clickedScreenCardIndex == rightScreenCardIndex)
				{
					//correct card is clicked
					break;
				}
				else
				{
					//wrong card is clicked
					if (soundWrong && !screenCards[clickedScreenCardIndex].IsCardAlreadyMarkedAsError())
					{
						NGUITools.PlaySound(soundWrong);
						screenCards[clickedScreenCardIndex].DisplayErrorSign(true);
					}
					// Three wrong taps on the same question still add just 1 to errorCount.
					if (lastErrorExamCardIndex != currentExamCardInfoIndex)
					{
						lastErrorExamCardIndex = currentExamCardInfoIndex;
						errorCount++;
					}
				}
				clickedScreenCardIndex = -1;
			}
			//animation card right
			if (answersRight.Count > 0)
			{
				int idx;
				while (true)
				{
					idx = UnityEngine.Random.Range(0, answersRight.Count);
					// Avoids repeating the last praise clip when there are at least two; with one
					// clip it is always used.
					if (idx != _lastRightIdx || answersRight.Count < 2)
					{
						_lastRightIdx = idx;
						break;
					}
				}
				AudioClip clip = answersRight[idx];
				// Played on this object's AudioSource, which the loop below waits on before the
				// card's name is spoken.
				Utils.PlaySound(clip, 1, 1, GetComponent<AudioSource>());
			}
			MoveExamCardAnimated(ExamCardStages.ShowRightScreenCard);
			while (IsAnyScreenCardAnimationPlayed())
			{
				yield return 0;
			}
			//wait animation sound finished
			while (GetComponent<AudioSource>().isPlaying)
			{
				yield return 0;
			}
			//play name sound
			yield return new WaitForSeconds(0.3f);
			screenCards[rightScreenCardIndex].PlayNameSound(true, false);
			ShowInfoMessage(screenCards[rightScreenCardIndex].info.name, true);

			//next card
			ignoreExamCardIndex = currentExamCardInfoIndex;
			currentExamCardInfoIndex++;
			// Ends after the last card or after MaxExamCardCount questions; with 20 cards and a
			// cap of 12, 12 questions are asked.
			isCompleted = currentExamCardInfoIndex >= examCardInfos.Count || currentExamCardInfoIndex >= MaxExamCardCount;
			// Marks when the name sound started, for the two-second minimum below.
			startTime = Time.realtimeSinceStartup;
			clickedScreenCardIndex = -1;
			// A tap while the name plays stops the animal sound; the reset above makes only taps
			// after that point count.
			while (screenCards[rightScreenCardIndex].IsPlaying())
			{
				yield return 0;
				if (clickedScreenCardIndex >= 0)
				{   //stop playing animal sound
					screenCards[rightScreenCardIndex].StopPlayAnimalSound();
				}
			}
			// Every slot except the right one is emptied, and the answered card stays on screen.
			for (int i = 0; i < screenCards.Length; i++)
			{
				if (i != rightScreenCardIndex)
				{
					screenCards[i].UnLoad();
				}
			}
			yield return 0;
			// The answered card is still loaded but will be unloaded below, so it must not block a
			// distractor.
			ignoreScreenCardIndex = rightScreenCardIndex;		//do not uload this card
			if (!isCompleted)
			{
				for (int i = 0; i < screenCards.Length; i++)
				{
					if (i != rightScreenCardIndex)
					{
						// Called with the next right slot, while currentExamCardInfoIndex already
						// points at the next question, so that slot receives its asked card now.
						LoadStadyCard(i, nextRightScreenCardIndex);	//other cards - unique cards
						yield return 0;	//build sequence on device
					}
				}
			}
			// Without a tap, the answer stays shown at least two seconds from the start of the
			// name sound; if 1.2 seconds have passed, it waits 0.8 more.
			if (clickedScreenCardIndex < 0)
			{
				//wait 2 seconds from playing sound
				startTime = 2 - (Time.realtimeSinceStartup - startTime);	// wait max <2> sec
				if (startTime > 0)
				{
					yield return new WaitForSeconds(startTime);
				}
				while (screenCards[rightScreenCardIndex].IsPlaying())
				{
					yield return 0;
				}
			}
			ShowInfoMessage(string.Empty, false);
			MoveExamCardAnimated(ExamCardStages.HideRightScreenCard);
			while (IsAnyScreenCardAnimationPlayed())
			{
				yield return 0;
			}
			screenCards[rightScreenCardIndex].UnLoad();
			yield return 0;
		} while (!isCompleted);

		//show final card in the center of the screen
		screenCards[rightScreenCardIndex].info = currentCardSetInfo.mainCardInfo;
		screenCards[rightScreenCardIndex].Load();
		MoveExamCardAnimated(ExamCardStages.ShowFinalScreenCard);
		while (IsAnyScreenCardAnimationPlayed())
		{
			yield return 0;
		}
		ShowInfoMessage(screenCards[rightScreenCardIndex].info.name, true);

		// Stays 1, with nothing stored, when no Stars object is assigned.
		int starCount = 1;
		if (stars)
		{
			//3 stars if no errors
			//2 stars if errors/count exam cards < 15%
			//1 star if errors/count > 15%
			if (errorCount == 0)
			{
				starCount = 3;
			}
			else if (errorCount < 2 || errorCount <= (currentExamCardInfoIndex * twoStarFailPercent) / 100)
			{
				starCount = 2;
			}
			// LittleStars reads this key to show the rating in the menu.
			PlayerPrefs.SetInt("stars:" + cardSetId + "-" + Language.CurrentLanguage(), starCount);
			stars.ShowStars(starCount, true);
			// Percent of questions answered without error; 3 errors in 12 questions give round(75)
			// = 75, sent as "75%". At least one question always runs, so the divisor is never 0.
			int testResult = (int)Math.Round((1 - (float)errorCount / currentExamCardInfoIndex) * 100);
			SendMessage("OnTestResult", testResult + "%");
			yield return new WaitForSeconds(2);
		}
		if (balloonGenerator)
		{
			bool DEBUG_NO_BALLOONS = false;
			if (!DEBUG_NO_BALLOONS)
			{
				// During the balloons a 3-second hold on the back button leaves; afterwards a
				// single tap does.
				SetLongTapBackButton(true);
				balloonGenerator.StartBalloonGeneration();
				while (balloonGenerator.isGeneratorWorking)
				{
					yield return 0;
				}
			}
			if (stars)
			{
				stars.HideStars(false);
			}
			SetLongTapBackButton(false);
			// Two or more stars bring the award sound and the share panel; a lower rating goes
			// back to the main menu after 2 seconds.
			if (starCount > 1)
			{
				yield return new WaitForSeconds(2.5f);
				ShowInfoMessage(string.Empty, false);
				Utils.PlaySound(soundAward);
				if (objSocialNetwork)
				{
					objSocialNetwork.gameObject.SetActive(true);	//show post to Facebook
				}
			}
			else
			{
				yield return new WaitForSeconds(2);
				Levels.SelectLevel(Levels.MainMenu);
			}
		}
	}
	
	
	//------------------------------------------------
	private void ShowInfoMessage(string message, bool show)
	{
		if (infoLabel)
		{
			// Text changes only when showing; hiding keeps the old text.
			if (show)
			{
				if (capitalLetters)
				{
					infoLabel.text = message.ToUpper();
				}
				else
				{
					infoLabel.text = message;
				}
			}
			infoLabel.Visible = show;
		}
	}

	
	//------------------------------------------------
	private void OnCardClicked(GameObject go)
	{
		// Taps are ignored until Utils.IsTimeoutReached reports 0.5 seconds on cardClickTime.
		if (!Utils.IsTimeoutReached(ref cardClickTime, 0.5f))
		{
			return;
		}
		// The sender is a child of a screen card, so its parent is matched against the slots;
		// other senders leave the index unchanged.
		Transform tr = go.transform.parent;
		for (int i = 0; i < screenCards.Length; i++)
		{
			if (tr == screenCards[i].transform)
			{
				clickedScreenCardIndex = i;
				break;
			}
		}
	}
	
	
	//------------------------------------------------
	private void OnTestClick()
	{
	}


	//------------------------------------------------
	private Vector2 savedScreenResolution;

	//------------------------------------------------
	private void LateUpdate()
	{
		// On a resolution change each card reapplies full screen, and its relative position is
		// recomputed on the next Update.
		if (Utils.IsScreenResolutionChanged(ref savedScreenResolution))
		{
			for (int i = 0; i < screenCards.Length; i++)
			{
				screenCards[i].ApplyFullScreen();
				FullScreenRelativeMove f = screenCards[i].GetComponent<FullScreenRelativeMove>();
				f.ForceUpdatePosition();
			}
		}
	}
	
	
	//------------------------------------------------
	private void OnBackgroundClicked()
	{
	}


	//------------------------------------------------
	private void OnBackLongClick()
	{
		Levels.SelectLevel(Levels.MainMenu);
	}


	//------------------------------------------------
	private void OnBackClick()
	{
		if (hintMessage)
		{
			hintMessage.ShowButtonTimeout(1.8f); //show hint message for 2 secs
		}
	}
	
	
	//------------------------------------------------
	private void SetLongTapBackButton(bool on)
	{
		if (buttonBack)
		{
			if (on)
			{
				// A 3-second hold leaves the exam, and a short tap only shows the hint.
				buttonBack.longClickSecs = 3;
				buttonBack.functionName = "OnBackClick";
				buttonBack.functionNameLongClick = "OnBackLongClick";
			}
			else
			{
				// A value below 1 turns off long clicks in MyButton, so a plain tap calls
				// OnBackLongClick and leaves at once.
				buttonBack.longClickSecs = 0;
				buttonBack.functionName = "OnBackLongClick";
			}
		}
		else
		{
			Debug.LogError("SetLongTapBackButton() buttonBack == null");
		}
	}
}
