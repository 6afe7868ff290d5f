/*
 * Edits the lines of an order-entry view model in place and keeps an item view model's quantity,
 * course, price and line ID in step with the matching line. Each operation finds its target by
 * comparing line IDs, taken either from an item's OrderLineID or from a passed line's ID, and
 * skips the line edit when nothing matches. ItemAdd creates a line and points the caller's
 * last-inserted item at it through a ref parameter. Later calls with that item reach the same line
 * through the OrderLineID it stores. Only line creation and ItemListRemove recompute RunTotal.
 */
using GalteNo.Shared.ViewModels.Items;
using GalteNo.Shared.ViewModels.Orders;

namespace GalteNo.Helpers.Orders
{

    public static class ItemHelper
    {

        /// <summary>
        /// Adds one to the line's quantity, to each linked line's quantity and to the item's
        /// Quantity, so all of them move together.
        /// </summary>
        public static void QuanityPlus(PDAOrderEntryViewModel currentPdaOrderEntry, ItemViewModel lastInsertedItem)
        {

            var linesSameAsLastInsertedItem = currentPdaOrderEntry.OrderLines.Find(x => x.ID.Equals(lastInsertedItem.OrderLineID));
            if (linesSameAsLastInsertedItem != null)
            {
                linesSameAsLastInsertedItem.AQty++;
                linesSameAsLastInsertedItem.LinkedLines.ForEach(l => l.AQty++);
                // The item's count only changes when its line was found, so an item whose line was
                // deleted keeps its old count.
                lastInsertedItem.Quantity++;
            }

        }

        /// <summary>
        /// Unlike the item overload, this one leaves any item view model's Quantity alone, so the
        /// caller must update it.
        /// </summary>
        public static void QuanityPlus(PDAOrderEntryViewModel currentPdaOrderEntry, PDAOrderLineEntryViewModel orderLine)
        {
            var linesSameAsLastInsertedItem = currentPdaOrderEntry.OrderLines.Where(x => x.ID.Equals(orderLine.ID)).FirstOrDefault();
            if (linesSameAsLastInsertedItem != null)
            {
                linesSameAsLastInsertedItem.AQty++;
                linesSameAsLastInsertedItem.LinkedLines.ForEach(l => l.AQty++);
            }
        }

        public static void SetLineCourse(PDAOrderEntryViewModel currentPdaOrderEntry, ItemViewModel lastInsertedItem, string courseID)
        {
            // The item's course is set before the lookup, so it changes even when no line matches.
            lastInsertedItem.CourseId = courseID;
            var linesSameAsLastInsertedItem = currentPdaOrderEntry.OrderLines.Where(x => x.ID.Equals(lastInsertedItem.OrderLineID)).FirstOrDefault();
            if (linesSameAsLastInsertedItem != null)
            {
                // The line keeps the course under RsmcID.
                linesSameAsLastInsertedItem.RsmcID = courseID;
            }

        }

        public static void SetLineCourse(PDAOrderEntryViewModel currentPdaOrderEntry, PDAOrderLineEntryViewModel orderLine, string courseID)
        {
            var linesSameAsLastInsertedItem = currentPdaOrderEntry.OrderLines.Where(x => x.ID.Equals(orderLine.ID)).FirstOrDefault();
            if (linesSameAsLastInsertedItem != null)
            {
                linesSameAsLastInsertedItem.RsmcID = courseID;
            }
        }

        /// <summary>
        /// Moves the item's line to another measurement unit. The price comes from updatedMUItem,
        /// while the unit ID, factor ratio and calc type come from alterMUViewModel. The item's
        /// MsntID changes even when no line matches. RunTotal is not recomputed.
        /// </summary>
        public static void SetLineAlterMU(PDAOrderEntryViewModel currentPdaOrderEntry, ItemViewModel lastInsertedItem, AlterMUVIewModel alterMUViewModel, ItemViewModel updatedMUItem)
        {
            lastInsertedItem.MsntID = alterMUViewModel.MsntID;

            // Convert.ToDecimal throws on a value it cannot convert, and by then the item's MsntID
            // has already changed.
            var itemPrice = Convert.ToDecimal(updatedMUItem.Price);
            var linesSameAsLastInsertedItem = currentPdaOrderEntry.OrderLines.Where(x => x.ID.Equals(lastInsertedItem.OrderLineID)).FirstOrDefault();
            if (linesSameAsLastInsertedItem != null)
            {
                linesSameAsLastInsertedItem.Price = itemPrice;
                lastInsertedItem.Price = Convert.ToDecimal(itemPrice).ToString("0.00");
                linesSameAsLastInsertedItem.AlterMsntID = alterMUViewModel.MsntID;
                linesSameAsLastInsertedItem.AMsntFactorRatio = alterMUViewModel.FactorRatio;
                linesSameAsLastInsertedItem.AMsntCalcType = alterMUViewModel.MsntCalcType;
                // The total is the current quantity times the new price, formatted to two
                // decimals; for example AQty 3 and Price 2.5 give "7.50". The factor ratio and
                // calc type are stored but play no part in this total.
                linesSameAsLastInsertedItem.TTotalVal = Convert.ToDecimal(linesSameAsLastInsertedItem.AQty * linesSameAsLastInsertedItem.Price).ToString("0.00");

            }
        }

        /// <summary>
        /// Mirrors QuanityPlus. There is no lower bound, so repeated calls can take quantities to
        /// zero or below, and the line is not removed at zero.
        /// </summary>
        public static void QuanityMinus(PDAOrderEntryViewModel currentPdaOrderEntry, ItemViewModel lastInsertedItem)
        {
            var linesSameAsLastInsertedItem = currentPdaOrderEntry.OrderLines.Where(x => x.ID.Equals(lastInsertedItem.OrderLineID)).FirstOrDefault();
            if (linesSameAsLastInsertedItem != null)
            {
                linesSameAsLastInsertedItem.AQty--;
                linesSameAsLastInsertedItem.LinkedLines.ForEach(l => l.AQty--);
                lastInsertedItem.Quantity--;
            }

        }

        public static void QuanityMinus(PDAOrderEntryViewModel currentPdaOrderEntry, PDAOrderLineEntryViewModel orderLine)
        {
            var linesSameAsLastInsertedItem = currentPdaOrderEntry.OrderLines.Where(x => x.ID.Equals(orderLine.ID)).FirstOrDefault();
            if (linesSameAsLastInsertedItem != null)
            {
                linesSameAsLastInsertedItem.AQty--;
                linesSameAsLastInsertedItem.LinkedLines.ForEach(l => l.AQty--);
            }
        }

        /// <summary>
        /// Always adds a new line with quantity 1, even if a line for the same item already exists.
        /// </summary>
        public static void ItemAdd(ItemViewModel item, PDAOrderEntryViewModel currentPdaOrderEntry,
                ref ItemViewModel lastInsertedItem, int seat)
        {

            CreateNewOrderLine(item, currentPdaOrderEntry, ref lastInsertedItem, seat);

        }

        public static void ChangeLineSeat(PDAOrderEntryViewModel currentPdaOrderEntry, PDAOrderLineEntryViewModel line,
                int seat)
        {

            // The lookup goes by ID, so the seat is set on the order's own instance even if the
            // passed line is a different object with the same ID.
            var singleLine = currentPdaOrderEntry.OrderLines.Where(x => x.ID.Equals(line.ID)).FirstOrDefault();
            if (singleLine != null)
            {
                singleLine.Seat = seat;
            }

        }

        /// <summary>
        /// Removing the line also drops its LinkedLines, since they hang off the line object.
        /// RunTotal keeps its old value.
        /// </summary>
        public static void DeleteLineItem(PDAOrderEntryViewModel currentPdaOrderEntry, PDAOrderLineEntryViewModel line)
        {
            var singleLine = currentPdaOrderEntry.OrderLines.Where(x => x.ID.Equals(line.ID)).FirstOrDefault();
            if (singleLine != null)
            {
                currentPdaOrderEntry.OrderLines.Remove(singleLine);
            }
        }

        public static void DeleteLineItems(PDAOrderEntryViewModel currentPdaOrderEntry, List<PDAOrderLineEntryViewModel> lines)
        {
            // Passed lines whose ID is no longer in the order are skipped.
            foreach (var line in lines)
            {
                var singleLine = currentPdaOrderEntry.OrderLines.Where(x => x.ID.Equals(line.ID)).FirstOrDefault();
                if (singleLine != null)
                {
                    currentPdaOrderEntry.OrderLines.Remove(singleLine);
                }
            }
        }

        /// <summary>
        /// Copies each line under a new GUID with Color reset to 0. Line-specific data and linked
        /// lines are copied through the source line's own methods. The copies are appended to the
        /// order and returned in input order.
        /// </summary>
        public static List<PDAOrderLineEntryViewModel> DuplicateItems(PDAOrderEntryViewModel currentPdaOrderEntry,
            List<PDAOrderLineEntryViewModel> lines)
        {
            List<PDAOrderLineEntryViewModel> newLines = new List<PDAOrderLineEntryViewModel>();
            foreach (var line in lines)
            {
                var newLine = new PDAOrderLineEntryViewModel();
                // The copy is added before its fields are set, which works because the list holds
                // the same reference.
                newLines.Add(newLine);
                newLine.ID = Guid.NewGuid().ToString();
                newLine.AQty = line.AQty;
                newLine.Price = line.Price;
                newLine.ItemCode = line.ItemCode;
                newLine.ItemID = line.ItemID;
                newLine.Seat = line.Seat;
                newLine.Color = 0;
                newLine.AlterMsntID = line.AlterMsntID;
                newLine.AllowChangePrice = line.AllowChangePrice;
                newLine.ItemDescription = line.ItemDescription;
                newLine.RsmcID = line.RsmcID;
                newLine.TTotalVal = line.TTotalVal;
                line.CopySpecificsPerEntryLine(newLine);
                line.CopyLinkedLines(newLine);
                currentPdaOrderEntry.OrderLines.Add(newLine);
            }

            return newLines;
        }

        /// <summary>
        /// Same field copy as DuplicateItems for a single line. It does not call
        /// CopySpecificsPerEntryLine or CopyLinkedLines and does not return the copy.
        /// </summary>
        public static void DuplicateItem(PDAOrderEntryViewModel currentPdaOrderEntry,
            PDAOrderLineEntryViewModel line)
        {
            var newLine = new PDAOrderLineEntryViewModel();
            newLine.ID = Guid.NewGuid().ToString();
            newLine.AQty = line.AQty;
            newLine.Price = line.Price;
            newLine.ItemCode = line.ItemCode;
            newLine.ItemID = line.ItemID;
            newLine.Seat = line.Seat;
            newLine.Color = 0;
            newLine.AlterMsntID = line.AlterMsntID;
            newLine.AllowChangePrice = line.AllowChangePrice;
            newLine.ItemDescription = line.ItemDescription;
            newLine.RsmcID = line.RsmcID;
            newLine.TTotalVal = line.TTotalVal;
            currentPdaOrderEntry.OrderLines.Add(newLine);
        }

        /// <summary>
        /// Builds a line of quantity 1 priced from the item, with price changes allowed and the
        /// item's course as RsmcID.
        /// </summary>
        private static void CreateNewOrderLine(ItemViewModel item, PDAOrderEntryViewModel currentPdaOrderEntry,
                                            ref ItemViewModel lastInsertedItem, int seat)
        {
            decimal quantity = 1;
            var newLine = new PDAOrderLineEntryViewModel();
            newLine.ID = Guid.NewGuid().ToString();
            newLine.AQty = quantity;
            newLine.Price = Convert.ToDecimal(item.Price);
            newLine.ItemCode = item.Code;
            newLine.ItemID = item.Id;
            newLine.DiscountType = item.DiscountType;
            newLine.Seat = seat;
            newLine.AlterMsntID = item.MsntID;
            newLine.AllowChangePrice = true;
            newLine.ItemDescription = item.Name;
            newLine.Color = 0;
            newLine.RsmcID = item.CourseId;
            currentPdaOrderEntry.OrderLines.Add(newLine);
            // The total is summed over every line; for example, lines of 2×3.00 and 1×4.50 give
            // 10.50.
            currentPdaOrderEntry.RunTotal = currentPdaOrderEntry.OrderLines.Sum(x => x.AQty * x.Price);
            // Because lastInsertedItem is set to this same object two lines below, the Quantity =
            // 1 that follows overwrites this increment. The item therefore ends with Quantity 1
            // whatever it held before.
            item.Quantity++;
            lastInsertedItem = item;
            lastInsertedItem.Quantity = quantity;
            // Storing the new line's ID is what lets the item-based overloads above find this line
            // later.
            lastInsertedItem.OrderLineID = newLine.ID;
        }

        /// <summary>
        /// For each item, removes the line its OrderLineID points to, lowers the item's Quantity by
        /// one and recomputes RunTotal. Items whose line is already gone are left unchanged.
        /// </summary>
        public static void ItemListRemove(List<ItemViewModel> itemList,
            PDAOrderEntryViewModel currentPdaOrderEntry,
            ref ItemViewModel lastInsertedItem)
        {
            decimal quantity = 1;
            foreach (var item in itemList)
            {
                var orderline = currentPdaOrderEntry.OrderLines.Where(x => x.ID.Equals(item.OrderLineID)).FirstOrDefault();
                if (orderline != null)
                {
                    item.Quantity -= quantity;
                    currentPdaOrderEntry.OrderLines.Remove(orderline);
                    currentPdaOrderEntry.RunTotal = currentPdaOrderEntry.OrderLines.Sum(x => x.AQty * x.Price);
                    // The caller's reference is cleared only when exactly one item was passed and
                    // its Quantity reached 0; for example, Quantity 1 becomes 0 and the reference
                    // becomes null. With two or more items it is never cleared.
                    if (itemList.Count == 1 && item.Quantity == 0 && lastInsertedItem != null)
                    {
                        lastInsertedItem = null;
                    }
                }
            }
        }


    }

}
