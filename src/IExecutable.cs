/// <summary>
/// Anything that can be run with one call.
/// </summary>
public interface IExecutable
{
	void Execute();
}
