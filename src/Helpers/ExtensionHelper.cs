/*
 * Holds small helpers for the CAN grid: reordering an observable collection in place, picking the
 * bit collections of one of a DataGridItem's eight byte columns, turning hex text into an
 * eight-entry bit collection, mapping a port name to a number and reading a SecureString as plain
 * text. BitDataCollection relies on ByteToBitArray and on DataGridItem's ByteCollection starting
 * with one placeholder entry. DataGridItem.ClearAllSelectedItems calls BitDataCollection("00") to
 * reset the selection of every byte column.
 */
using CAN_Master.Common;
using CAN_Master.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security;
using System.Windows;

namespace CAN_Master.Helpers
{
    public static class ExtensionHelper
    {
        //Used for Sort By ascending and descending with key
        public static void Sort<TSource, TKey>(this ObservableCollection<TSource> source, Func<TSource, TKey> keySelector, SortBy sortBy)
        {
            if (sortBy == SortBy.Ascending)
            {
                // ToList copies the sorted items before Clear, because OrderBy reads the source
                // lazily and would find it empty afterwards. Refilling keeps the same collection
                // instance and raises one reset notification plus one add notification per item.
                var sortedList = source.OrderBy(keySelector).ToList();
                source.Clear();
                foreach (var sortedItem in sortedList)
                {
                    source.Add(sortedItem);
                }
            }
            else
            {
                var sortedList = source.OrderByDescending(keySelector).ToList();
                source.Clear();
                foreach (var sortedItem in sortedList)
                {
                    source.Add(sortedItem);
                }
            }
        }

        //Used for get Selected Bits from column ObservableCollection type list
        public static ObservableCollection<bool> GetSpecificSelectedBytes(this DataGridItem item, int byteNumber)
        {
            // Numbers 0 to 7 pick zeroByte to sevenByte. Any other number returns a new empty
            // collection that belongs to no item, so changes made to it are lost.
            switch (byteNumber)
            {
                case 0:
                    return item.zeroByte.BytesSelected;
                case 1:
                    return item.oneByte.BytesSelected;
                case 2:
                    return item.twoByte.BytesSelected;
                case 3:
                    return item.threeByte.BytesSelected;
                case 4:
                    return item.fourByte.BytesSelected;
                case 5:
                    return item.fiveByte.BytesSelected;
                case 6:
                    return item.sixByte.BytesSelected;
                case 7:
                    return item.sevenByte.BytesSelected;
                default:
                    return new ObservableCollection<bool>();
            }
        }

        //Used for get Collection Bits from column ObservableCollection type list
        public static ObservableCollection<bool> GetSpecificCollectionBytes(this DataGridItem item, int byteNumber)
        {
            // Uses the same mapping as GetSpecificSelectedBytes but returns ByteCollection instead
            // of BytesSelected; out-of-range numbers again get a detached empty collection.
            switch (byteNumber)
            {
                case 0:
                    return item.zeroByte.ByteCollection;
                case 1:
                    return item.oneByte.ByteCollection;
                case 2:
                    return item.twoByte.ByteCollection;
                case 3:
                    return item.threeByte.ByteCollection;
                case 4:
                    return item.fourByte.ByteCollection;
                case 5:
                    return item.fiveByte.ByteCollection;
                case 6:
                    return item.sixByte.ByteCollection;
                case 7:
                    return item.sevenByte.ByteCollection;
                default:
                    return new ObservableCollection<bool>();
            }
        }

        //Used when Clear All anywhere in the window
        public static ObservableCollection<bool> BitDataCollection(string hex)
        {
            // The hex text must fit both Int16 and a byte. For example, "05" gives 5, "1FF" (511)
            // makes Convert.ToByte throw OverflowException, and "FFFF" already fails in
            // Int16.Parse.
            var bitList = ByteToBitArray(Convert.ToByte(Int16.Parse(hex, System.Globalization.NumberStyles.HexNumber)));
            DataGridItem _dataGridItem = new DataGridItem();
            // A new DataGridItem's ByteCollection starts with one false entry. Removing it leaves
            // exactly the eight bits added below, lowest bit first, so "05" gives true, false,
            // true and then five false.
            _dataGridItem.ByteCollection.RemoveAt(0);
            _dataGridItem.ByteCollection.Add(bitList[0]);
            _dataGridItem.ByteCollection.Add(bitList[1]);
            _dataGridItem.ByteCollection.Add(bitList[2]);
            _dataGridItem.ByteCollection.Add(bitList[3]);
            _dataGridItem.ByteCollection.Add(bitList[4]);
            _dataGridItem.ByteCollection.Add(bitList[5]);
            _dataGridItem.ByteCollection.Add(bitList[6]);
            _dataGridItem.ByteCollection.Add(bitList[7]);
            return _dataGridItem.ByteCollection;
        }

        //Used in BitDataCollection extension
        public static BitArray ByteToBitArray(byte byteValue)
        {
            // BitArray puts the byte's least significant bit at index 0.
            BitArray bits = new BitArray(new byte[] { byteValue });

            return bits;
        }

        public static int GetCanPortInteger(string canPort)
        {
            // Matching is exact and case-sensitive; any other text, including null, gives 0.
            switch (canPort)
            {
                case "CAN-V":
                    return 1;
                case "CAN":
                    return 2;
                default:
                    return 0;
            }
        }

        public static string ConvertSecureStringToSimpleString(this SecureString value)
        {
            return new NetworkCredential(string.Empty, value).Password;
        }
    }
}
