namespace RallaTo.Display
{
	/// <summary>
	/// Set when the system warned of low memory; ResourceManager reads and clears it.
	/// </summary>
	public static class MonoGamePatching
	{
		public static bool isMemoryWarningReceived;
	}
}
