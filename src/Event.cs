namespace GameTool
{
	/// <summary>
	/// Event queues that GameManager pumps every FixedUpdate. Nothing in the game queues an event,
	/// so there is nothing to pass in or out.
	/// </summary>
	public static class Event
	{
		public static void processInEvents()
		{
		}

		public static void processOutEvents()
		{
		}
	}
}
