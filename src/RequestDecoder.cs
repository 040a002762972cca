// An answer of the game server: each kind decodes itself from the answer's JSON (its static Deserialize) and writes itself back (Serialize).
public abstract class RequestDecoder<T>
{
	public abstract string Serialize();

	// Called by Deserialize once every field is read
	protected virtual void OnDeserialized()
	{
	}
}
