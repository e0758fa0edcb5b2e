/*
 * Describes a labelled, collapsible node with content, child items, and load and tab flags, plus
 * four lookups that return ControlBase dictionaries keyed by string: all, edited, configuration
 * and read-only controls.
 */
using System.Collections;
using System.Collections.Generic;

namespace NetControlLibrary.Parameters
{
	public interface IControlContainer {
		string Label {get;set;}
		object Content {get;set;}
		bool IsLoaded {get;set;}
		bool IsTabContainer { get; set; }
		IEnumerable Items {get;set;}
		bool IsCollapsed {get;set;}
		Dictionary<string, ControlBase> GetControls();
		Dictionary<string, ControlBase> GetEditedControls();
		Dictionary<string, ControlBase> GetConfigurationControls();
		Dictionary<string, ControlBase> GetReadOnlyControls();
	}
}
