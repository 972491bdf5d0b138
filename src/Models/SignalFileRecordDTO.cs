/*
 * Shapes signal-file records: each record holds one CAN message id with its source and format,
 * plus mask, trigger and logic values. SignalFileRecordResponse returns an id, and
 * VehicleCanIdsDTO lists CAN ids for one car model.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CAN_Master.Models
{
    class SignalFileRecordDTO
    {
        public string CanSource { get; set; }
        public string Format { get; set; }
        public int MessageId { get; set; }
        /// <summary>
        /// Mask, Trigger and Logic each run from 0 to 7, giving three groups of eight integers per
        /// record.
        /// </summary>
        public int Mask0 { get; set; }
        public int Mask1 { get; set; }
        public int Mask2 { get; set; }
        public int Mask3 { get; set; }
        public int Mask4 { get; set; }
        public int Mask5 { get; set; }
        public int Mask6 { get; set; }
        public int Mask7 { get; set; }

        public int Trigger0 { get; set; }
        public int Trigger1 { get; set; }
        public int Trigger2 { get; set; }
        public int Trigger3 { get; set; }
        public int Trigger4 { get; set; }
        public int Trigger5 { get; set; }
        public int Trigger6 { get; set; }
        public int Trigger7 { get; set; }

        public int Logic0 { get; set; }
        public int Logic1 { get; set; }
        public int Logic2 { get; set; }
        public int Logic3 { get; set; }
        public int Logic4 { get; set; }
        public int Logic5 { get; set; }
        public int Logic6 { get; set; }
        public int Logic7 { get; set; }
    }

    public class SignalFileRecordResponse
    {
        public int Id { get; set; }
    }

    class VehicleCanIdsDTO
    {
        public int CarModelId { get; set; }
        /// <summary>
        /// The CAN ids are held as strings, not numbers.
        /// </summary>
        public List<string> CanIds { get; set; }
    }
}
