/*
 * Describes signal files and pages of them: FetchSignalsReponse carries one page of CarSignals
 * plus the page number, page size and total record count.
 */
using System;
using System.Collections.Generic;

namespace CAN_Master.Models
{
    public class CarSignals
    {
        public int Id { get; set; }
        public string FileName { get; set; }
        public string FileURL { get; set; }
        public string BaudRate { get; set; }
        public bool isVerified { get; set; }
        public string Status { get; set; }
        public string CANConnection { get; set; }
        public string Description { get; set; }
        public string SignalTypeName { get; set; }
        public int? Year { get; set; }
        public DateTime Date { get; set; }
    }

    public class FetchSignalsReponse
    {
        /// <summary>
        /// Initialized empty, so a new response has a non-null list before any records are added.
        /// </summary>
        public List<CarSignals> SignalReports { get; set; } = new List<CarSignals>();
        public int pageNumber { get; set; }
        public int pageSize { get; set; }
        public long totalRecords { get; set; }
    }
}
