/*
 * Wraps an existing container by copying its content, label and items, then appends a port
 * control. Whenever the port's Value changes to an integer, each child group's label gets a
 * consecutive port number appended.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace NetControlLibrary.Parameters
{
	internal class TcpoControlContainer: ControlContainer
	{
			private readonly ControlBase _portControl;
			private readonly Dictionary<string, IControlContainer> _tcpoGroups = new Dictionary<string, IControlContainer> ();

			public TcpoControlContainer (IControlContainer container)
			{
				Content = container.Content;
				Label = container.Label;
				var list = new List<object> ();
				foreach (var item in container.Items) {
					list.Add(item);
					var groupContainer = item as IControlContainer;
					if(groupContainer != null) {
						// Labels are dictionary keys, so two child groups with the same label make
						// the constructor throw.
						_tcpoGroups.Add (groupContainer.Label, groupContainer);
					}
				}
				_portControl = new ControlBase () { Name = "/par/net/tcpo/port" };
				_portControl.Content = _portControl;
				list.Add (_portControl);
				Items = list;
				_portControl.PropertyChanged += ControlPropertyChanged;
			}

			private void ControlPropertyChanged (object sender, PropertyChangedEventArgs e)
			{
				if(e.PropertyName != "Value") {
					return;
				}
				var port = 0;
				if(!int.TryParse (_portControl.Value.Trim (), out port)) {
					return;
				}
				foreach (var tcpoGroup in _tcpoGroups) {
					// Example: Value " 5000 " trims to 5000, so groups A and B become "A 5000" and
					// "B 5001", in the dictionary's enumeration order; building from the stored
					// key keeps repeated changes from stacking numbers.
					tcpoGroup.Value.Label = tcpoGroup.Key + " " + port;
					port++;
				}
			}
	}
}
