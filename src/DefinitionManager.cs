using UnityEngine;
using System;

/// <summary>
/// Defines a definition manager for a particular object.
/// </summary>
[ExecuteInEditMode]
public abstract class DefinitionManager <T, U> : BaseDefinitionManager where T : ManagedDefinition<U> {
	public T[] definitions;
	
	
	/// <summary>
	/// Gets the definition by type.
	/// </summary>
	/// <returns>The definition by type.</returns>
	/// <param name="type">Type.</param>
	public T GetDefinitionByType(U type)
	{
		// Returns the first match, so a duplicate type hides later entries. Returns null when
		// nothing matches.
		foreach(var definition in definitions)
		{
			if(definition.type.Equals(type))
				return definition;
		}
		
		return null;
	}
	
	[ContextMenu("Build Enums")]
	public override void RefreshDefinitions()
	{
	}
}
