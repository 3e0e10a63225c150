public interface IPausable
{
	bool IsPaused { get; }

	void Pause();

	void Continue();
}
