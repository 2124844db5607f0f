/*
 * Holds one bridge record as a flat row: layer and subject ids, type and subtype, description,
 * construction year, principal inspection frequency, activity and its state, and the dates and ids
 * of the last and next inspections. The nullable DateTime fields stay null where no date is set.
 */
using System;

namespace Telbevex.Base.ClientSpecificSpecials.NorreVo {
    public class Bridges_Row {
        //ATTRIBUTE + SUBJECT ID
        public int Layer_id { get; set; } //0
        public int id { get; set; } //1
        public int idType { get; set; } //2
        public int idSubType { get; set; } //3

        public string Description { get; set; } //4

        public int ConstructionYear { get; set; } //5
        public int PrincipalInspectionFrequency { get; set; } //6


        public int eo { get; set; } //7
        public int rs_id { get; set; } //8
        public int Activity_id { get; set; } //9
        public int Activity_State { get; set; } //10

        public DateTime? smsrDate { get; set; } //13

        public DateTime? aeDate { get; set; } //15
        public int inspectionType { get; set; } //16

        public DateTime? acceptedDate { get; set; } //17


        public int lastPrincipal { get; set; } //18
        public int lastInspection { get; set; } //19

        public DateTime? nextPrincipalDue { get; set; } //20
        public DateTime? nextInspectionDue { get; set; } //21
        public bool isNextInspectionPrincipal { get; set; } //22

        /// <summary>
        /// Static and not const, so one value is shared by every row and can be reassigned at run
        /// time, changing it for all of them.
        /// </summary>
        public static int ColsToDisplay = 6;
    }
}
