using System;

/// <summary>
/// A value of a TTLCollection and the time it expires.
/// </summary>
public class TTLData<T> {
	public readonly T data;
	private readonly DateTime expires;

	public TTLData(T data, double ttl) {
		this.data = data;
		expires = DateTime.UtcNow.AddSeconds(ttl);
	}

	public bool expired {
		get { return DateTime.UtcNow >= expires; }
	}
}
