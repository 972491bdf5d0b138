/*
 * These tests cover the scanner's byte helpers and the DataGridItem model.
 * ExtensionHelper.BitDataCollection turns hex text into eight bit flags, and those flag arrays
 * serve as byte contents, bit selections and export selections. The tests check lookup of a byte
 * by its number, clearing of selections, mapping of CAN port names to numbers, change detection
 * with a hold once a byte stops changing, and whether an export carries any selected bit.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CAN_Master.Helpers;
using CAN_Master.Models;
using Xunit;

namespace CAN_Master.Tests
{
    public class ScannerModelTests
    {
        [Fact]
        public void BitDataCollectionListsTheEightBitsOfAHexByteLeastSignificantFirst()
        {
            // Hex 85 is binary 10000101, and reading it from bit 0 upward gives true, false, true,
            // false, false, false, false, true.
            Assert.Equal(new[] { true, false, true, false, false, false, false, true }, ExtensionHelper.BitDataCollection("85"));
        }

        [Fact]
        public void SelectedBitsAreTakenFromTheNumberedByte()
        {
            var item = new DataGridItem();
            item.threeByte.BytesSelected = ExtensionHelper.BitDataCollection("01");

            // Assert.Same checks reference identity, so the method must hand back the byte's own
            // array and not a copy. A number past the eight bytes, such as 8, yields an empty
            // collection.
            Assert.Same(item.threeByte.BytesSelected, item.GetSpecificSelectedBytes(3));
            Assert.Same(item.zeroByte.BytesSelected, item.GetSpecificSelectedBytes(0));
            Assert.Empty(item.GetSpecificSelectedBytes(8));
        }

        [Fact]
        public void CanPortNamesMapToTheirSourceNumbers()
        {
            Assert.Equal(1, ExtensionHelper.GetCanPortInteger("CAN-V"));
            Assert.Equal(2, ExtensionHelper.GetCanPortInteger("CAN"));
            Assert.Equal(0, ExtensionHelper.GetCanPortInteger("CAN-D"));
        }

        [Fact]
        public void ClearAllSelectedItemsUnselectsEveryBitOfEveryByte()
        {
            var item = new DataGridItem();
            item.zeroByte.BytesSelected = ExtensionHelper.BitDataCollection("FF");
            // Hex 80 sets only bit 7, so the last bit of the last byte is covered as well.
            item.sevenByte.BytesSelected = ExtensionHelper.BitDataCollection("80");

            item.ClearAllSelectedItems();

            foreach (var canByte in new[] { item.zeroByte, item.oneByte, item.twoByte, item.threeByte, item.fourByte, item.fiveByte, item.sixByte, item.sevenByte })
            {
                // new bool[8] holds eight false values, and Assert.Equal compares the two element
                // by element.
                Assert.Equal(new bool[8], canByte.BytesSelected);
            }
        }

        [Fact]
        public void AChangedByteIsReportedAndAnUnchangedOneGoesOnHoldAfterTheFadeTime()
        {
            var canByte = new DataGridItem.CanByte("ZERO");
            var changes = new List<bool>();
            canByte.ByteCollection = ExtensionHelper.BitDataCollection("01");
            canByte.OnByteChanged(changes);
            canByte.ByteCollection = ExtensionHelper.BitDataCollection("02");

            // Across the first two calls, where the value moves from 01 to 02, exactly one entry
            // is added to changes and the byte is not on hold.
            canByte.OnByteChanged(changes);

            Assert.Single(changes);
            Assert.False(canByte.CollectionOnHold);

            canByte.ByteCollection = ExtensionHelper.BitDataCollection("02");
            // Moving LastTimeUpdated ten seconds back replaces a real wait. With the value still
            // 02, the call adds no entry and puts the collection on hold.
            canByte.LastTimeUpdated = DateTime.Now.AddSeconds(-10);
            canByte.OnByteChanged(changes);

            Assert.Single(changes);
            Assert.True(canByte.CollectionOnHold);
        }

        [Fact]
        public void AnExportHasSelectedBitsOnlyWhenOneBitIsSelected()
        {
            var export = new ExportItem();
            Assert.False(export.HasSelectedBits);

            // Hex 00 has no bit set, so this entry alone must leave HasSelectedBits false. Hex 10
            // then sets bit 4 of byte 5, which makes it true.
            export.SelectedItems.Add(new SelectedExportItem { ByteNumber = 2, SelectedBytes = ExtensionHelper.BitDataCollection("00") });
            Assert.False(export.HasSelectedBits);

            export.SelectedItems.Add(new SelectedExportItem { ByteNumber = 5, SelectedBytes = ExtensionHelper.BitDataCollection("10") });
            Assert.True(export.HasSelectedBits);
        }
    }
}
