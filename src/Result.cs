/// <summary>
/// The outcome of an asynchronous call: the value, or the error that kept it from coming.
/// </summary>
public class Result<T>
{
	public T value;
	public string error;

	public bool HasError
	{
		get { return !string.IsNullOrEmpty(this.error); }
	}
}
