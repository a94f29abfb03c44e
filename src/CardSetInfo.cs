/*
 * Maps a card-set id string to the data a study screen needs: the resource folder in resourcePath,
 * the cards array taken from static StudyCards tables, a main card whose resName supplies the
 * localized title, and flags for demo status, exam shuffling and an auto-scroll index. The
 * constructor runs LoadById straight away, and many ids pick a smaller array and set the demo flag
 * when AppInfo.IsFullVersion is false. Ids that match no case fall back to a default set chosen by
 * AppInfo.Id, so construction always leaves the object filled in.
 */
using UnityEngine;

/// <summary>
/// Marked serializable so Unity can store and show these public fields like those of any
/// serializable class.
/// </summary>
[System.Serializable]
public class CardSetInfo
{
	/// <summary>
	/// Folder name for this set's assets, assigned by LoadById. It does not always equal the id: id
	/// "NaturalPhenomenons" gives "Natural Phenomenons", and the fallback branch can give a
	/// different set than the id named.
	/// </summary>
	public string resourcePath;
	
	/// <summary>
	/// Holds a reference to a shared static array from StudyCards, not a per-instance list.
	/// </summary>
	public StudyCardInfo[] cardSet;
	/// <summary>
	/// Starts true, and only the "Seasons" case turns it off.
	/// </summary>
	public bool RandomizeCardsOnExam =  true;
	
	/// <summary>
	/// Every branch of LoadById assigns this, which the name property relies on.
	/// </summary>
	public StudyCardInfo mainCardInfo;
	/// <summary>
	/// Set true outright for the "z" ids and "AnimalsFullDemo", set to !AppInfo.IsFullVersion for
	/// many others, and left untouched by the rest ("AnimalsHome", "Fruits", "Transport" and
	/// similar), so on a new instance it stays false for those.
	/// </summary>
	public bool isDemoCardset;
	
	/// <summary>
	/// Only Birds, Insects and Underwater assign this: 0, 1 and 2 in the free version, where all
	/// three share StudyCards.animalsFreeDemo, and 0 in the full version.
	/// </summary>
	public int autoScrollIdx;

	public CardSetInfo (string id)
	{
		LoadById (id);
	}

	/// <summary>
	/// Assigns only the fields its case names, so on a reused instance isDemoCardset, autoScrollIdx
	/// and RandomizeCardsOnExam keep their values from an earlier call. Returns true on every path,
	/// unknown ids included, so the result does not tell whether the id was recognized.
	/// </summary>
	public bool LoadById (string id)
	{
		// Matching is exact and case-sensitive, spaces included, as in "Musical Instruments".
		switch (id) {
		// The first six cases make up the demo group: they always set isDemoCardset and use the
		// demo arrays whatever the version.
		case "AnimalsFullDemo":
			{
				resourcePath = "zAnimals";
				isDemoCardset = true;
				cardSet = StudyCards.demoCardsAnimalsFullDemo;
				
				mainCardInfo = new StudyCardInfo ("Малыш учит животных", "zAnimals");
				mainCardInfo.imageCopyright = new CopyrightInfo (string.Empty, string.Empty);
			}
			break;
		case "zAnimalsFree":
			{
				resourcePath = "zAnimalsFree";
				isDemoCardset = true;
				cardSet = StudyCards.demoCardsAnimalsFreeDemo;
				
				mainCardInfo = new StudyCardInfo ("Малыш учит животных", "zAnimalsFree");
				mainCardInfo.imageCopyright = new CopyrightInfo (string.Empty, string.Empty);
			}
			break;
		case "zNature":
			{
				resourcePath = "zNature";
				isDemoCardset = true;
				cardSet = StudyCards.demoCardsNature;
				
				mainCardInfo = new StudyCardInfo ("Природа для Малышей", "zNature");
				mainCardInfo.imageCopyright = new CopyrightInfo (string.Empty, string.Empty);
			}
			break;
		case "zVegeFruits":
			{
				resourcePath = "zVegeFruits";
				isDemoCardset = true;
				cardSet = StudyCards.demoCardsVegeFruits;
				
				mainCardInfo = new StudyCardInfo ("Учим овощи и фрукты", "zVegeFruits");
				mainCardInfo.imageCopyright = new CopyrightInfo (string.Empty, string.Empty);
			}
			break;
		case "zHuman":
			{
				resourcePath = "zHuman";
				isDemoCardset = true;
				cardSet = StudyCards.demoCardsHumanFullDemo;
				
				mainCardInfo = new StudyCardInfo ("Мир Людей для Малышей", "zHuman");
				mainCardInfo.imageCopyright = new CopyrightInfo (string.Empty, string.Empty);
			}
			break;
		case "zTransport":
			{
				resourcePath = "zTransport";
				isDemoCardset = true;
				cardSet = StudyCards.demoCardsTransport;
				
				mainCardInfo = new StudyCardInfo ("Машины для малышей", "zTransport");
				mainCardInfo.imageCopyright = new CopyrightInfo (string.Empty, string.Empty);
			}
			break;
		// The second argument of StudyCardInfo here is lower-case with an underscore
		// ("animals_home"), unlike resourcePath, so the two strings cannot be swapped for each
		// other.
		case "AnimalsHome":
			{
				resourcePath = "AnimalsHome";
				// These three animal sets switch between the base array and the "Ex" array by
				// version, but leave isDemoCardset alone.
				cardSet = !AppInfo.IsFullVersion ? StudyCards.animalsHome : StudyCards.animalsHomeEx;
				
				mainCardInfo = new StudyCardInfo ("Домашние животные", "animals_home");
				mainCardInfo.imageCopyright = new CopyrightInfo (string.Empty, string.Empty);
			}
			break;
		case "AnimalsWorld":
			{
				resourcePath = "AnimalsWorld";
				cardSet = !AppInfo.IsFullVersion ? StudyCards.animalsWorld : StudyCards.animalsWorldEx;
				
				mainCardInfo = new StudyCardInfo ("Животные мира", "animals_world");
				mainCardInfo.imageCopyright = new CopyrightInfo (string.Empty, string.Empty);
			}
			break;
		case "AnimalsForest":
			{
				resourcePath = "AnimalsForest";
				cardSet = !AppInfo.IsFullVersion ? StudyCards.animalsForest : StudyCards.animalsForestEx;
				
				mainCardInfo = new StudyCardInfo ("Животные леса", "animals_forest");
				mainCardInfo.imageCopyright = new CopyrightInfo (string.Empty, string.Empty);
			}
			break;
		case "Birds":
			{
				resourcePath = "Birds";
				isDemoCardset = !AppInfo.IsFullVersion;
				cardSet = !AppInfo.IsFullVersion ? StudyCards.animalsFreeDemo : StudyCards.animalsBirds;
				autoScrollIdx = !AppInfo.IsFullVersion ? 0 : 0;
				
				mainCardInfo = new StudyCardInfo ("Птицы", "birds");
				mainCardInfo.imageCopyright = new CopyrightInfo (string.Empty, string.Empty);
			}
			break;
		case "Insects":
			{
				resourcePath = "Insects";
				isDemoCardset = !AppInfo.IsFullVersion;
				cardSet = !AppInfo.IsFullVersion ? StudyCards.animalsFreeDemo : StudyCards.animalsInsects;
				autoScrollIdx = !AppInfo.IsFullVersion ? 1 : 0;
				
				mainCardInfo = new StudyCardInfo ("Насекомые", "insects");
				mainCardInfo.imageCopyright = new CopyrightInfo (string.Empty, string.Empty);
			}
			break;
		case "Underwater":
			{
				resourcePath = "Underwater";
				isDemoCardset = !AppInfo.IsFullVersion;
				cardSet = !AppInfo.IsFullVersion ? StudyCards.animalsFreeDemo : StudyCards.animalsUnderwater;
				autoScrollIdx = !AppInfo.IsFullVersion ? 2 : 0;
				
				mainCardInfo = new StudyCardInfo ("Подводный мир", "underwater");
				mainCardInfo.imageCopyright = new CopyrightInfo (string.Empty, string.Empty);
			}
			break;
			
		case "Fruits":
			{
				resourcePath = "Fruits";
				cardSet = StudyCards.natureFruits;
				
				mainCardInfo = new StudyCardInfo ("Фрукты", "Fruits");
				mainCardInfo.imageCopyright = new CopyrightInfo (string.Empty, string.Empty);
			}
			break;
		case "Vegetables":
			{
				resourcePath = "Vegetables";
				cardSet = StudyCards.natureVegetables;
				
				mainCardInfo = new StudyCardInfo ("Овощи", "Vegetables");
				mainCardInfo.imageCopyright = new CopyrightInfo (string.Empty, string.Empty);
			}
			break;
		// From Berries on, the free version takes its array from the vegefru or trans tables and
		// the full version from the nature or human tables.
		case "Berries":
			{
				resourcePath = "Berries";
				isDemoCardset = !AppInfo.IsFullVersion;
				cardSet = !AppInfo.IsFullVersion ? StudyCards.vegefruBerries : StudyCards.natureBerries;
				
				mainCardInfo = new StudyCardInfo ("Ягоды", "Berries");
				mainCardInfo.imageCopyright = new CopyrightInfo (string.Empty, string.Empty);
			}
			break;
		case "Flowers":
			{
				resourcePath = "Flowers";
				isDemoCardset = !AppInfo.IsFullVersion;
				cardSet = !AppInfo.IsFullVersion ? StudyCards.vegefruFlowers : StudyCards.natureFlowers;
				
				mainCardInfo = new StudyCardInfo ("Цветы", "Flowers");
				mainCardInfo.imageCopyright = new CopyrightInfo (string.Empty, string.Empty);
			}
			break;
		case "Mushrooms":
			{
				resourcePath = "Mushrooms";
				isDemoCardset = !AppInfo.IsFullVersion;
				cardSet = !AppInfo.IsFullVersion ? StudyCards.vegefruMushrooms : StudyCards.natureMushrooms;
				
				mainCardInfo = new StudyCardInfo ("Грибы", "Mushrooms");
				mainCardInfo.imageCopyright = new CopyrightInfo (string.Empty, string.Empty);
			}
			break;
		case "Nature":
			{
				resourcePath = "Nature";
				isDemoCardset = !AppInfo.IsFullVersion;
				cardSet = !AppInfo.IsFullVersion ? StudyCards.vegefruNature : StudyCards.natureNature;
				
				mainCardInfo = new StudyCardInfo ("Природа", "Nature");
				mainCardInfo.imageCopyright = new CopyrightInfo (string.Empty, string.Empty);
			}
			break;
		case "NaturalPhenomenons":
			{
				resourcePath = "Natural Phenomenons";
				isDemoCardset = !AppInfo.IsFullVersion;
				cardSet = !AppInfo.IsFullVersion ? StudyCards.vegefruNaturalPhenomenons : StudyCards.natureNaturalPhenomenons;
				
				mainCardInfo = new StudyCardInfo ("Явления Природы", "Natural Phenomenons");
				mainCardInfo.imageCopyright = new CopyrightInfo (string.Empty, string.Empty);
			}
			break;		
		case "Seasons":
			{
				resourcePath = "Seasons";
				isDemoCardset = !AppInfo.IsFullVersion;
				cardSet = !AppInfo.IsFullVersion ? StudyCards.vegefruSeasons : StudyCards.natureSeasons;
				
				mainCardInfo = new StudyCardInfo ("Времена года", "Seasons");
				mainCardInfo.imageCopyright = new CopyrightInfo (string.Empty, string.Empty);
				// Seasons is the only set whose exam keeps the array order instead of shuffling,
				// since RandomizeCardsOnExam is turned off here.
				RandomizeCardsOnExam = false;
			}
			break;
		case "Transport":
			{
				resourcePath = "Transport";
				cardSet = StudyCards.humanTransport;
				
				mainCardInfo = new StudyCardInfo ("Транспорт", "Transport");
				mainCardInfo.imageCopyright = new CopyrightInfo (string.Empty, string.Empty);
			}
			break;
		// This case and the ones after it do not set imageCopyright on the main card, unlike the
		// cases above them.
		case "Instruments":
			{
				resourcePath = "Instruments";
				isDemoCardset = !AppInfo.IsFullVersion;
				cardSet = !AppInfo.IsFullVersion ? StudyCards.transInstruments : StudyCards.humanInstruments;
				
				mainCardInfo = new StudyCardInfo ("Инструменты", "Instruments");
			}
			break;
		case "Professions":
			{
				resourcePath = "Professions";
				isDemoCardset = !AppInfo.IsFullVersion;
				cardSet = !AppInfo.IsFullVersion ? StudyCards.transProfessions : StudyCards.humanProfessions;
				
				mainCardInfo = new StudyCardInfo ("Профессии", "Professions");
			}
			break;
		case "Musical Instruments":
			{
				resourcePath = "Musical Instruments";
				isDemoCardset = !AppInfo.IsFullVersion;
				cardSet = !AppInfo.IsFullVersion ? StudyCards.transMusicalInstruments : StudyCards.humanMusicalInstruments;
				
				mainCardInfo = new StudyCardInfo ("Музыкальные Инструменты", "Musical Instruments");
			}
			break;
		case "Tableware":
			{
				resourcePath = "Tableware";
				isDemoCardset = !AppInfo.IsFullVersion;
				cardSet = !AppInfo.IsFullVersion ? StudyCards.transTableware : StudyCards.humanTableware;
				
				mainCardInfo = new StudyCardInfo ("Посуда", "Tableware");
			}
			break;
		case "Furniture":
			{
				resourcePath = "Furniture";
				isDemoCardset = !AppInfo.IsFullVersion;
				cardSet = !AppInfo.IsFullVersion ? StudyCards.transFurniture : StudyCards.humanFurniture;
				
				mainCardInfo = new StudyCardInfo ("Мебель", "Furniture");
			}
			break;
		case "Clothes":
			{
				resourcePath = "Clothes";
				isDemoCardset = !AppInfo.IsFullVersion;
				cardSet = !AppInfo.IsFullVersion ? StudyCards.transClothesFootwear : StudyCards.humanClothesFootwear;
				
				mainCardInfo = new StudyCardInfo ("Одежда и обувь", "Clothes");
			}
			break;
		case "Buildings":
			{
				resourcePath = "Buildings";
				isDemoCardset = !AppInfo.IsFullVersion;
				cardSet = !AppInfo.IsFullVersion ? StudyCards.transBuildings : StudyCards.humanBuildings;
				
				mainCardInfo = new StudyCardInfo ("Строения", "Buildings");
			}
			break;
		// Fallback for any id not listed above: the set depends on which app build is running, so
		// the same unknown id can load different sets in different builds.
		default:
			{
				switch (AppInfo.Id) {
				case AppInfo.ID.Nature:
				// Nature and VegeFruits builds both fall back to Fruits, with the same array in
				// free and full versions.
				case AppInfo.ID.VegeFruits:
					resourcePath = "Fruits";
					cardSet = StudyCards.natureFruits;
					
					mainCardInfo = new StudyCardInfo ("Фрукты", "Fruits");
					mainCardInfo.imageCopyright = new CopyrightInfo (string.Empty, string.Empty);
					break;
				case AppInfo.ID.HumanWorld:
				// HumanWorld and Transport builds fall back to Buildings, with the same version
				// switch as the "Buildings" case.
				case AppInfo.ID.Transport:
					resourcePath = "Buildings";
					isDemoCardset = !AppInfo.IsFullVersion;
					cardSet = !AppInfo.IsFullVersion ? StudyCards.transBuildings : StudyCards.humanBuildings;
					
					mainCardInfo = new StudyCardInfo ("Строения", "Buildings");
					break;
				// Every other build, animal ones included, falls back to the forest animals set.
				default:
					resourcePath = "AnimalsForest";
					cardSet = !AppInfo.IsFullVersion ? StudyCards.animalsForest : StudyCards.animalsForestEx;
					
					mainCardInfo = new StudyCardInfo ("Животные леса", "animals_forest");
					mainCardInfo.imageCopyright = new CopyrightInfo (string.Empty, string.Empty);
					break;
				}
			}
			break;
		}

		return true;
	}
	
	/// <summary>
	/// Looks up mainCardInfo.resName in the "Cards" category of Language.Get, so the title follows
	/// the current language each time it is read rather than being stored.
	/// </summary>
	public string name {
		get {
			return Language.Get (mainCardInfo.resName, "Cards");
		}
	}

}
