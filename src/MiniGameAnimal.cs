/// <summary>
/// The patients' animal kinds. Saves store the member name, so the order is free; its index is
/// the animal's sticker frame in the book.
/// </summary>
public enum MiniGameAnimal {
	Bear,
	Cat,
	Cow,
	Dog,
	Elephant,
	Monkey,
	Pig,
	Sheep
}
