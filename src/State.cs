/// <summary>
/// Shared state of the scene scripts that declare a State field without an enum of their own.
/// </summary>
public enum State
{
	Waiting
}
