/*
 * Pairs a departure-date string with its departures as an observable collection, ready for grouped
 * list binding.
 */
using TalneTra.Core.Models;
using System.Collections.ObjectModel;

namespace TalneTra.Maui.Helper
{
	public class GroupHelper: ObservableCollection<PartenzaItem>
	{
        public GroupHelper(string dataPartenza,List<PartenzaItem> partenze) : base(partenze)
        {
            DataPartenza = dataPartenza;
        }
      
        public string DataPartenza { get; private set; }

    }
}
