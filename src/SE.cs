/// <summary>
/// Named sound effect ids, indexes into MusicManager's effect clips like the plain ids.
/// </summary>
public static class SE {
	public const int se_020_18_pickaxe = 20;
	public const int se_064_1_sjqboxbreak = 64;
}
