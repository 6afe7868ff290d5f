/*
 * Turns a DataSet of retail document tables into a tree of view models. Header rows become
 * document entries, then lines, payments and VAT rows are attached to their entry by ID, and
 * specifics to their line. Tables are matched by exact name and handled in the DataSet's order, so
 * the head table must come before lines, payments and VAT, and lines before specifics, for
 * children to find parents. Tables with other names are ignored.
 */
using GalteNo.Shared.Mappers;
using GalteNo.Shared.ViewModels.DocEntries;
using System.Data;

namespace GalteNo.Shared.Helpers
{
    public static class PylonMapHelper
    {
        public static RetDocEntriesCollectionViewModel MapDocEntries(DataSet ds)
        {
            // A null DataSet yields an empty collection rather than an exception.
            if (ds == null)
            {
                return new RetDocEntriesCollectionViewModel();
            }

            var collection = new RetDocEntriesCollectionViewModel();
            foreach (DataTable table in ds.Tables)
            {
                // Head
                if (table.TableName.Equals("HERETDOCENTRIES"))
                {
                    var mapper = new PylonPropertyMapper<RetDocEntriesViewModel>();
                    // A second head table would replace these entries and drop any children
                    // already attached.
                    collection.RetDocEntries = mapper.MapTable(table).ToList();
                }
                // Lines
                else if (table.TableName.Equals("HERETAILENTRYLINES"))
                {
                    var mapper = new PylonPropertyMapper<RetailEntryLinesViewModel>();
                    foreach (var retDocEntry in collection.RetDocEntries)
                    {
                        // The whole table is mapped again for each entry, and the entry keeps only
                        // rows whose RtdeID equals its ID. For example, 3 entries and 10 line rows
                        // means 3 mappings of 10 rows, and each entry gets its own subset, which
                        // may be empty.
                        retDocEntry.RetailEntryLines = mapper.MapTable(table).Where(x => x.RtdeID.Equals(retDocEntry.ID)).ToList();
                    }
                }
                // Specifics
                else if (table.TableName.Equals("HESPECIFICSPERENTRYLINE"))
                {
                    var mapper = new PylonPropertyMapper<SpecificsPerEntryLineViewModel>();
                    foreach (var retDocEntry in collection.RetDocEntries)
                    {
                        foreach (var entryLine in retDocEntry.RetailEntryLines)
                        {
                            // Null lines are skipped, and a line's specifics are matched by RtelID
                            // against the line's ID.
                            if (entryLine == null) continue;
                            entryLine.SpecificsPerEntryLine = mapper.MapTable(table).Where(x => x.RtelID.Equals(entryLine.ID)).ToList();
                        }
                    }
                }
                // RetailEntryPayments
                else if (table.TableName.Equals("HERTDEPAYMENTS"))
                {
                    var mapper = new PylonPropertyMapper<RtdePaymentsViewModel>();
                    foreach (var retDocEntry in collection.RetDocEntries)
                    {
                        // Payments are matched by RtdeID in the same way as lines.
                        retDocEntry.RtdePayments = mapper.MapTable(table).Where(x => x.RtdeID.Equals(retDocEntry.ID)).ToList();
                    }
                }
                // RetailEntryVATAnalysis
                else if (table.TableName.Equals("HERTDEVATANALYSIS"))
                {
                    var mapper = new PylonPropertyMapper<RtdeVATAnalysisViewModel>();
                    foreach (var retDocEntry in collection.RetDocEntries)
                    {
                        // VAT rows use the same per-entry mapping and RtdeID match.
                        retDocEntry.RtdeVATAnalysis = mapper.MapTable(table).Where(x => x.RtdeID.Equals(retDocEntry.ID)).ToList();
                    }
                }
            }

            return collection;
        }
    }
}
