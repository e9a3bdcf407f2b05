using UnityEngine;

/// <summary>
/// The non-generic base of DefinitionManager, so a definition manager can be asked to refresh
/// without knowing its types.
/// </summary>
public class BaseDefinitionManager : MonoBehaviour {
	public virtual void RefreshDefinitions() {
	}
}
