/*
 * Wraps a list of RetDocEntriesViewModel so a set of entries can travel as one serializable
 * object.
 */
using System.Collections.Generic;

namespace GalteNo.Shared.ViewModels.DocEntries
{
    [System.Serializable]
    public class RetDocEntriesCollectionViewModel
    {
        public List<RetDocEntriesViewModel> RetDocEntries { get; set; } = new List<RetDocEntriesViewModel>();
    }
}
