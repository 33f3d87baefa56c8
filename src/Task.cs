/// <summary>
/// Work done once a frame by timerManager: onUpdate runs every frame until stop().
/// </summary>
public class Task
{
	public int id;
	public bool stopped;

	protected virtual void onUpdate()
	{
	}

	public void stop()
	{
		stopped = true;
	}

	public void update()
	{
		if (!stopped)
			onUpdate();
	}
}
