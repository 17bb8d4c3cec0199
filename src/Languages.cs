/*
 * Languages the localisation data holds.
 */
public enum Languages
{
	English,
	Russian
}
