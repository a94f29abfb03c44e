// The card sets of the albums. A card's shown name comes from the Cards sheet of the language
// (Resources/Languages/<code>/Cards.txt, resName=name); the title here is the set's own label.
// Sets of the free versions and of the other apps reuse cards of the full sets.
public static class StudyCards
{
	//------------------------------------------------
	private static StudyCardInfo C(string title, string resName)
	{
		// Leaves imageCenter at zero, so ApplyAspectFactor centres the cut on the picture and caps
		// no aspect, showing the screen's own proportions.
		return new StudyCardInfo(title, resName);
	}

	//------------------------------------------------
	// A card whose picture is centred on (x, y) and shown at most z wide (aspect)
	private static StudyCardInfo C(string title, string resName, float x, float y, float z)
	{
		// For example, the cow (-10, 15, 1.6) on a 1.78 screen with a 4:3 picture: the aspect is
		// capped to 1.6, which is at least 1.333, so uv.height = 1.333 / 1.6 = 0.833 and uv.y =
		// clamp(0.5 + 0.075 - 0.417, 0, 0.167) = 0.158, shifted from the middle cut of 0.083,
		// while uv.x stays 0.
		StudyCardInfo info = new StudyCardInfo(title, resName);
		info.imageCenter.x = x;
		info.imageCenter.y = y;
		info.imageCenter.z = z;
		return info;
	}

	//------------------------------------------------
	// The first count cards of a set
	private static StudyCardInfo[] First(StudyCardInfo[] cards, int count)
	{
		// Copies the first count references into a new array, so the subset shares its
		// StudyCardInfo objects with the full set; a count above the set's length makes Array.Copy
		// throw while the class initialises.
		StudyCardInfo[] part = new StudyCardInfo[count];
		System.Array.Copy(cards, part, count);
		return part;
	}

	//------------------------------------------------ animals (full sets)
	public static StudyCardInfo[] animalsHomeEx = {
		C("Корова", "cow", -10, 15, 1.6f), C("Лошадь", "horse", 20, 10, 1.5f), C("Свинья", "pig"), C("Овца", "sheep"),
		C("Коза", "goat"), C("Собака", "dog", 0, 25, 1.5f), C("Кошка", "cat"), C("Курица", "hen")
	};
	/// <summary>
	/// Like the other Ex sets, it has eight cards, and the free version's set below takes its first
	/// six.
	/// </summary>
	public static StudyCardInfo[] animalsWorldEx = {
		C("Слон", "elephant"), C("Жираф", "giraffe", 0, 40, 1.4f), C("Лев", "lion"), C("Тигр", "tiger"),
		C("Зебра", "zebra"), C("Бегемот", "hippo"), C("Обезьяна", "monkey"), C("Кенгуру", "kangaroo")
	};
	/// <summary>
	/// The free forest set drops the last two cards, elk and boar.
	/// </summary>
	public static StudyCardInfo[] animalsForestEx = {
		C("Медведь", "bear"), C("Волк", "wolf"), C("Лиса", "fox"), C("Заяц", "hare"),
		C("Ёж", "hedgehog"), C("Белка", "squirrel"), C("Лось", "elk"), C("Кабан", "boar")
	};
	/// <summary>
	/// The birds, insects and underwater sets have six cards and no cut-down copy; the free demo
	/// draws single cards from them.
	/// </summary>
	public static StudyCardInfo[] animalsBirds = {
		C("Воробей", "sparrow"), C("Ворона", "crow"), C("Сова", "owl"), C("Голубь", "pigeon"), C("Дятел", "woodpecker"), C("Попугай", "parrot")
	};
	public static StudyCardInfo[] animalsInsects = {
		C("Бабочка", "butterfly"), C("Пчела", "bee"), C("Муравей", "ant"), C("Божья коровка", "ladybird"), C("Стрекоза", "dragonfly"), C("Кузнечик", "grasshopper")
	};
	public static StudyCardInfo[] animalsUnderwater = {
		C("Кит", "whale"), C("Дельфин", "dolphin"), C("Акула", "shark"), C("Осьминог", "octopus"), C("Медуза", "jellyfish"), C("Краб", "crab")
	};

	//------------------------------------------------ animals (free version and demos)
	public static StudyCardInfo[] animalsHome = First(animalsHomeEx, 6);
	/// <summary>
	/// Static fields initialise in the order written, so each Ex set must stay above the First call
	/// that reads it; placed below, the call would get null and throw.
	/// </summary>
	public static StudyCardInfo[] animalsWorld = First(animalsWorldEx, 6);
	/// <summary>
	/// animalsFreeDemo below takes card 0 of birds, insects and underwater, then bird card 2 and
	/// card 1 of insects and underwater.
	/// </summary>
	public static StudyCardInfo[] animalsForest = First(animalsForestEx, 6);
	// Birds, Insects and Underwater of the free version: the demo scrolls to card 0, 1 or 2
	public static StudyCardInfo[] animalsFreeDemo = {
		animalsBirds[0], animalsInsects[0], animalsUnderwater[0], animalsBirds[2], animalsInsects[1], animalsUnderwater[1]
	};
	/// <summary>
	/// The first card of each of the six animal sets, held as shared references rather than copies.
	/// </summary>
	public static StudyCardInfo[] demoCardsAnimalsFullDemo = {
		animalsHomeEx[0], animalsWorldEx[0], animalsForestEx[0], animalsBirds[0], animalsInsects[0], animalsUnderwater[0]
	};
	/// <summary>
	/// Every index here falls within the first six cards, so each demo card is also a card of the
	/// matching free set.
	/// </summary>
	public static StudyCardInfo[] demoCardsAnimalsFreeDemo = {
		animalsHomeEx[0], animalsHomeEx[1], animalsWorldEx[0], animalsWorldEx[1], animalsForestEx[0], animalsForestEx[2]
	};

	//------------------------------------------------ nature (full sets)
	public static StudyCardInfo[] natureFruits = {
		C("Яблоко", "apple"), C("Груша", "pear"), C("Банан", "banana"), C("Апельсин", "orange"), C("Лимон", "lemon"), C("Виноград", "grapes")
	};
	/// <summary>
	/// The full nature and human sets have six cards each, so First is not applied to them.
	/// </summary>
	public static StudyCardInfo[] natureVegetables = {
		C("Морковь", "carrot"), C("Картофель", "potato"), C("Помидор", "tomato"), C("Огурец", "cucumber"), C("Капуста", "cabbage"), C("Лук", "onion")
	};
	public static StudyCardInfo[] natureBerries = {
		C("Клубника", "strawberry"), C("Малина", "raspberry"), C("Черника", "blueberry"), C("Вишня", "cherry"), C("Смородина", "currant"), C("Клюква", "cranberry")
	};
	public static StudyCardInfo[] natureFlowers = {
		C("Роза", "rose"), C("Ромашка", "chamomile"), C("Тюльпан", "tulip"), C("Подсолнух", "sunflower"), C("Колокольчик", "bluebell"), C("Одуванчик", "dandelion")
	};
	public static StudyCardInfo[] natureMushrooms = {
		C("Белый гриб", "porcini"), C("Мухомор", "fly_agaric"), C("Лисичка", "chanterelle"), C("Подберёзовик", "birch_bolete"), C("Опёнок", "honey_fungus"), C("Сыроежка", "russula")
	};
	public static StudyCardInfo[] natureNature = {
		C("Лес", "forest"), C("Река", "river"), C("Горы", "mountains"), C("Море", "sea"), C("Поле", "field"), C("Озеро", "lake")
	};
	public static StudyCardInfo[] natureNaturalPhenomenons = {
		C("Дождь", "rain"), C("Снег", "snow"), C("Радуга", "rainbow"), C("Гроза", "thunderstorm"), C("Туман", "fog"), C("Ветер", "wind")
	};
	// Asked in this order (the album does not shuffle its exam)
	public static StudyCardInfo[] natureSeasons = {
		C("Зима", "winter"), C("Ранняя весна", "early_spring"), C("Весна", "spring"), C("Лето", "summer"), C("Осень", "autumn"), C("Поздняя осень", "late_autumn")
	};

	//------------------------------------------------ nature (the free app and demos)
	public static StudyCardInfo[] vegefruBerries = natureBerries;
	/// <summary>
	/// These names point at the same arrays as the nature sets, not at copies; a change to either
	/// is seen through both.
	/// </summary>
	public static StudyCardInfo[] vegefruFlowers = natureFlowers;
	public static StudyCardInfo[] vegefruMushrooms = natureMushrooms;
	public static StudyCardInfo[] vegefruNature = natureNature;
	public static StudyCardInfo[] vegefruNaturalPhenomenons = natureNaturalPhenomenons;
	public static StudyCardInfo[] vegefruSeasons = natureSeasons;
	/// <summary>
	/// One card from each nature set except mushrooms and seasons.
	/// </summary>
	public static StudyCardInfo[] demoCardsNature = {
		natureFruits[0], natureVegetables[0], natureBerries[0], natureFlowers[0], natureNature[0], natureNaturalPhenomenons[0]
	};
	/// <summary>
	/// Cards 0, 2 and 3 of the fruit set and of the vegetable set.
	/// </summary>
	public static StudyCardInfo[] demoCardsVegeFruits = {
		natureFruits[0], natureFruits[2], natureFruits[3], natureVegetables[0], natureVegetables[2], natureVegetables[3]
	};

	//------------------------------------------------ human world (full sets)
	public static StudyCardInfo[] humanTransport = {
		C("Машина", "car"), C("Автобус", "bus"), C("Поезд", "train"), C("Самолёт", "plane"), C("Корабль", "ship"), C("Велосипед", "bicycle")
	};
	public static StudyCardInfo[] humanInstruments = {
		C("Молоток", "hammer"), C("Пила", "saw"), C("Отвёртка", "screwdriver"), C("Топор", "axe"), C("Лопата", "shovel"), C("Клещи", "pliers")
	};
	public static StudyCardInfo[] humanProfessions = {
		C("Врач", "doctor"), C("Повар", "cook"), C("Пожарный", "firefighter"), C("Полицейский", "police_officer"), C("Учитель", "teacher"), C("Строитель", "builder")
	};
	public static StudyCardInfo[] humanMusicalInstruments = {
		C("Гитара", "guitar"), C("Барабан", "drum"), C("Скрипка", "violin"), C("Пианино", "piano"), C("Труба", "trumpet"), C("Балалайка", "balalaika")
	};
	public static StudyCardInfo[] humanTableware = {
		C("Тарелка", "plate"), C("Чашка", "cup"), C("Ложка", "spoon"), C("Вилка", "fork"), C("Кастрюля", "saucepan"), C("Чайник", "kettle")
	};
	public static StudyCardInfo[] humanFurniture = {
		C("Стол", "table"), C("Стул", "chair"), C("Кровать", "bed"), C("Шкаф", "wardrobe"), C("Диван", "sofa"), C("Кресло", "armchair")
	};
	public static StudyCardInfo[] humanClothesFootwear = {
		C("Платье", "dress"), C("Рубашка", "shirt"), C("Брюки", "trousers"), C("Шапка", "hat"), C("Сапоги", "boots"), C("Куртка", "jacket")
	};
	/// <summary>
	/// Demos index sets by position, so reordering a set such as this one changes which card
	/// demoCardsHumanFullDemo shows.
	/// </summary>
	public static StudyCardInfo[] humanBuildings = {
		C("Дом", "house"), C("Школа", "school"), C("Больница", "hospital"), C("Магазин", "shop"), C("Замок", "castle"), C("Мост", "bridge")
	};

	//------------------------------------------------ human world (the transport app and demos)
	public static StudyCardInfo[] transInstruments = humanInstruments;
	/// <summary>
	/// Same arrays as the human sets, shared rather than copied; humanTransport has no alias here
	/// and is reached through demoCardsTransport below.
	/// </summary>
	public static StudyCardInfo[] transProfessions = humanProfessions;
	public static StudyCardInfo[] transMusicalInstruments = humanMusicalInstruments;
	public static StudyCardInfo[] transTableware = humanTableware;
	public static StudyCardInfo[] transFurniture = humanFurniture;
	public static StudyCardInfo[] transClothesFootwear = humanClothesFootwear;
	public static StudyCardInfo[] transBuildings = humanBuildings;
	/// <summary>
	/// The first cards of six human sets, leaving out instruments and clothes.
	/// </summary>
	public static StudyCardInfo[] demoCardsHumanFullDemo = {
		humanTransport[0], humanProfessions[0], humanMusicalInstruments[0], humanBuildings[0], humanFurniture[0], humanTableware[0]
	};
	/// <summary>
	/// The whole transport set as the same array object, not a cut-down subset.
	/// </summary>
	public static StudyCardInfo[] demoCardsTransport = humanTransport;
}
