public interface IReset
{
	void DoReset();
}
