/// <summary>
/// A condition on the player that an alert needs, read from the alert's JSON. Call is told each
/// time the alert's group is triggered.
/// </summary>
public interface ICriteria : IJSONEntity {
	bool IsMet();
	void Call();
}
