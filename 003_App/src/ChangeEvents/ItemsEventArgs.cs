/*
 * Event data that carries a count fixed at construction and an item sequence set later through
 * SetItems; the items stay null until SetItems is called.
 */
using System;
using System.Collections.Generic;

namespace ChangeEvents
{
	public class ItemsEventArgs : EventArgs {
		private IEnumerable<ChangedItem> items;
		private int count;
		public ItemsEventArgs(int a) {
			this.SetCount(a);
		}
		public IEnumerable<ChangedItem> GetItems() {
			return this.items;
		}
		public void SetItems(IEnumerable<ChangedItem> a) {
			this.items = a;
		}
		public int GetCount() {
			return this.count;
		}
		private void SetCount(int a) {
			this.count = a;
		}
	}
}
