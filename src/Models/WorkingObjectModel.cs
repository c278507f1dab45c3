/*
 * Holds a process name, document name and path, an id and timestamps, with working time stored as
 * whole seconds.
 */
using System;

namespace TracingApp.Models
{
    public class WorkingObjectModel
    {
        public Guid Id { get; set; }
        public string ProcessName { get; set; }
        public string DocumentName { get; set; }
        public string DocumentPath { get; set; }
        public int WorkingTimeSeconds { get; set; }
        /// <summary>
        /// Derived on each read and never stored; for example, 90 seconds gives 00:01:30.
        /// </summary>
        public TimeSpan WorkingTime => TimeSpan.FromSeconds(WorkingTimeSeconds);
        public DateTime CreateTime { get; set; }
        public DateTime LastUpdate { get; set; }
    }
}
