/// <summary>
/// Lists the game's languages from zero upward, with NULL placed at -1.
/// </summary>
public enum Language {
	NULL = -1,
	EN,
	ES,
	RU,
	PT,
	FR,
	DE,
	UA,
	AR,
	PL,
	CH,
	KR
}
