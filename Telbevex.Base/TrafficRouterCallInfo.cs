/*
 * Collects the timing and messages of one call. The constructor starts a stopwatch and records a
 * zero-length baseline entry labelled with the caller. Each AddTimestamp then stores the
 * milliseconds since the previous entry, so the timestamps list holds durations, not absolute
 * times. Stop freezes the total into elapsed, and AppendAndUpdate folds in the record of a nested
 * call. The object can be written out as JSON, where the JsonIgnore'd switches, the private
 * stopwatch and the baseline are left out.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Newtonsoft.Json;
using System.Linq;
using System.Text;
using Telbevex.Base.CompositeObjects.Tuples;

namespace Telbevex.Base
{
    public class TrafficRouterCallInfo
    {
        #region Public properties
        
        public string caller { get; set; }

        public int duplicatePayloadId { get; set; }

        public Int64 elapsed { get; set; }

        public Boolean exceptionEncountered { get; set; }

        public List<string> msgs { get; set; }

        public List<Tuple2_DoubleString> timestamps { get; set; }

        public int result_int { get; set; }

        public List<int> result_ints { get; set; }

        public string result_str { get; set; }

        /// <summary>
        /// When false, AddTimestamp records nothing, though SetBaselineTimestamp still adds its
        /// entries.
        /// </summary>
        [JsonIgnore]
        public bool timestamp_enabled { get; set; } = true;

        /// <summary>
        /// Used as a stack: only its last element prefixes new timestamp labels, so
        /// ["Load","Parse"] gives "Parse: msg".
        /// </summary>
        [JsonIgnore]
        public List<string> timestamp_pfx { get; set; } = new List<string>();

        #endregion

        #region Private properties

        /// <summary>
        /// Stopwatch reading, in ms, of the latest timestamp or baseline; the duration of each new
        /// entry is measured from it.
        /// </summary>
        private double _baselineTimestampElapsed;

        private Stopwatch timer { get; set; }

        #endregion

        #region Construction

        public TrafficRouterCallInfo( string caller)
        {
            msgs = new List<string>();
            timestamps = new List<Tuple2_DoubleString>();
            this.caller = caller;
            // The stopwatch has to be running before SetBaselineTimestamp, which reads it.
            this.timer = new Stopwatch();
            this.timer.Start();
            SetBaselineTimestamp(caller);
        }
        #endregion

        #region Public methods

        public void AddTimestamp(string msg)
        {
            if (!timestamp_enabled)
                return;

            string pfx = "";
            if (timestamp_pfx != null && timestamp_pfx.Count > 0)
            {
                pfx = timestamp_pfx.Last() + ": ";
            }

            // Example: with the baseline at 0 ms, calls at 120 ms and 300 ms store 120 and 180,
            // because the baseline moves to each reading.
            double elapsed = GetElapsed();
            timestamps.Add(new Tuple2_DoubleString(elapsed - _baselineTimestampElapsed, pfx + msg));
            _baselineTimestampElapsed = elapsed;
            // Only the bare message goes to the console, without the prefix.
            Console.WriteLine(msg);
        }

        /// <summary>
        /// Lists are appended and the exception flag is OR-ed, so an error in the nested call stays
        /// recorded. The result fields are replaced by the nested call's values even when those are
        /// null or zero, and result_ints then refers to the same list. elapsed is not merged.
        /// </summary>
        public void AppendAndUpdate(TrafficRouterCallInfo callinfo)
        {
            if(callinfo == null)
                return;
            msgs.AddRange(callinfo.msgs);
            timestamps.AddRange(callinfo.timestamps);
            this.exceptionEncountered |= callinfo.exceptionEncountered;
            this.result_int = callinfo.result_int;
            this.result_ints = callinfo.result_ints;
            this.result_str = callinfo.result_str;
            this.duplicatePayloadId = callinfo.duplicatePayloadId;
        }

        /// <summary>
        /// Adds a 0.0 entry and restarts the measurement from now, so the next AddTimestamp counts
        /// only time after this call.
        /// </summary>
        public void SetBaselineTimestamp(string msg)
        {
            timestamps.Add(new Tuple2_DoubleString( 0.0, msg));
            _baselineTimestampElapsed = GetElapsed();
        }

        /// <summary>
        /// Needs the timer, so this method, AddTimestamp and SetBaselineTimestamp work only before
        /// Stop, which sets timer to null.
        /// </summary>
        public Int64 GetElapsed()
        {
            return timer.ElapsedMilliseconds;
        }

        public string GetTimestampsOutput()
        {
            var output = new StringBuilder();
            foreach (var entry in timestamps)
            {
                // One line per entry, such as "Parse: read took 180ms"; baseline entries show 0ms.
                output.AppendLine($"{entry.Item2} took {entry.Item1}ms");
            }
            return output.ToString();
        }

        /// <summary>
        /// Null is ignored. The stack trace is stored cut to its first 255 characters, followed by
        /// the full exception text.
        /// </summary>
        public void SetException(Exception ex)
        {
            if (ex != null)
            {
                exceptionEncountered = true;
                if (ex.StackTrace != null)
                    msgs.Add(ex.StackTrace.Substring(0, Math.Min(ex.StackTrace.Length, 255)));
                msgs.Add("Error: " + ex.ToString());
            }
        }

        /// <summary>
        /// Once the timer is null, later calls return early, so elapsed keeps the first reading.
        /// </summary>
        public void Stop()
        {
            if (timer == null)
                return;

            this.elapsed = this.timer.ElapsedMilliseconds;
            this.timer.Stop();
            this.timer = null;
        }

        /// <summary>
        /// elapsed stays 0 until Stop has run.
        /// </summary>
        public override string ToString()
        {
            if (this.exceptionEncountered)
            {
                return $"Call encountered an error and took {elapsed} ms. {string.Join(". ", msgs)}";
            }
            else
            {
                return $"Call was successful and took {elapsed} ms. ";
            }
        }

        /// <summary>
        /// Uses default Json.NET settings, so only public members not marked JsonIgnore are
        /// written.
        /// </summary>
        public string SerializeToJson()
        {
            var ser = new JsonSerializer();
            var sb = new StringBuilder();
            using (var sw = new System.IO.StringWriter(sb))
            using (JsonWriter writer = new JsonTextWriter(sw))
            {
                ser.Serialize(writer, this);
            }
            return sb.ToString();
        }

        /// <summary>
        /// StreamWriter(path) creates the file or overwrites an existing one.
        /// </summary>
        public void SerializeToPath(string path)
        {
            var ser = new JsonSerializer();
            using (var sw = new System.IO.StreamWriter(path))
            using (JsonWriter writer = new JsonTextWriter(sw))
            {
                ser.Serialize(writer, this);
            }
        }

        #endregion

    }
}
