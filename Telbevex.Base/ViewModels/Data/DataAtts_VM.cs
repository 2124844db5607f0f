/*
 * Groups a flat, ordered list of DataAtt records into titled sections for display. The DataAtts_VM
 * constructor walks the list once, opening a new DataAttSection_VM at each section-header record
 * and wrapping every other record in a DataAttRow_VM inside the current section.
 * BreakImagesUpIntoIndividualSections can afterwards replace each section made only of image rows
 * with one section per image. DataAttRow_VM also rewrites a date value as a plain date string
 * whenever editing is switched off.
 */
using System;
using System.Collections.Generic;
using Telbevex.Base.Objects;

namespace Telbevex.Base.ViewModels.Data
{
    public class DataAttRow_VM: Base_VM
    {
        public DataAtt da { get; set; }
        private bool _isEditable;
        public bool isEditable
        {
            get
            {
                return _isEditable;
            }
            // Setting false, even when it is already false, on a row whose record is of Date type
            // does two things. It turns the stored value into a short date string in the current
            // culture, or null when vDate yields nothing, and it changes the type to String. da
            // must be assigned before this setter runs; after the parameterless constructor da is
            // null, and the setter throws.
            set
            {
                _isEditable = value;
                if (da.DataRec != null && (!_isEditable) && (da.DataRec.dt == DataAtt.DataTypes.Date))
                {
                    //we may have been editing... we need to re-save the v value as a string... strip off the UTC / time etc.
                    DateTime? dateValUTC = da.DataRec.vDate();
                    if (dateValUTC.HasValue)
                    {
                        da.DataRec.v = dateValUTC.Value.ToShortDateString();
                    } else
                    {
                        da.DataRec.v = null;
                    }
                    // The type changes last. Once it is String, the Date check above no longer
                    // matches, so the conversion does not run again unless dt is set back to Date.
                    da.DataRec.dt = DataAtt.DataTypes.String;
                }
            }
        }

        public DataAttRow_VM(DataAtt da)
        {
            this.da = da;
        }

        public DataAttRow_VM()
        {
        }

    }

    public class DataAttSection_VM
    {
        public string Header { get; set; }
        /// <summary>
        /// Starts as an empty list, so a new section has no null Atts unless the list is replaced.
        /// </summary>
        public List<DataAttRow_VM> Atts { get; set; } = new List<DataAttRow_VM>();
        public int Parent_id { get; set; }
        public bool ExcludeFromPdf { get; set; }

        public DataAttSection_VM(string header, int parent_id)
        {
            Header = header;
            Parent_id = parent_id;
        }

        public DataAttSection_VM()
        {
            Header = "Sample Header";
            Parent_id = 0;
        }

        /// <summary>
        /// Returns the rows' records in row order, as a new list on each call.
        /// </summary>
        public List<DataAtt> GetDataAtts()
        {
            List<DataAtt> dataAtts = new List<DataAtt>();
            foreach (DataAttRow_VM row in Atts)
            {
                dataAtts.Add(row.da);
            }

            return dataAtts;
        }

        /// <summary>
        /// Returns true only for two or more rows that are all section headers or image blocks.
        /// Null, empty and single-row sections give false, so a lone image is never split.
        /// </summary>
        public bool IsAllImageAttributes()
        {
            if ((Atts == null) || (Atts.Count <= 1))
            {
                return false;
            }

            foreach(DataAttRow_VM attRow in Atts)
            {
                if ((attRow.da.C != DataAtt.DataTypes.SectionHeader) && (attRow.da.C != DataAtt.DataTypes.ImageBlock))
                {
                    return false;
                }
            }

            return true;

        }
    }
    public class DataAtts_VM
    {
        public List<DataAtt> Atts { get; private set; }
        public bool BreakUpImageSections { get; set; }
        public bool ShowDataSignoffs { get; set; }
        public bool ShowLastEditInfo { get; set; }
        public Obj Parent { get; private set; }
        public List<DataAttSection_VM> Sections { get; set; }


        /// <summary>
        /// Example: the records [A, header "Photos", B, C] yield a "..." section holding A, then a
        /// "Photos" section holding B and C. Header records become section titles and never appear
        /// as rows. Null or empty input yields a single empty "New Section", and a missing parent
        /// gives a parent id of 0.
        /// </summary>
        public DataAtts_VM(List<DataAtt> atts, Obj parent)
        {
            Atts = atts;
            Parent = parent;

            int parentId = 0;
            Sections = new List<DataAttSection_VM>(); 

            if (parent != null)
            {
                parentId = parent.id;
            }

            if(atts == null || atts.Count == 0)
            {
                Sections.Add(new DataAttSection_VM("New Section", parentId));
                return;
            }

            DataAttSection_VM section = null;
            foreach(DataAtt da in atts)
            {
                
                if(da.C == DataAtt.DataTypes.SectionHeader)
                {
                    section = new DataAttSection_VM(da.D, parentId);
                    // The PDF exclusion is read from the header record and applies to the whole
                    // section.
                    section.ExcludeFromPdf = da.IsExcludedFromPdf();
                    Sections.Add(section);
                    continue;
                }
                else
                {
                    // Records that come before any header are collected in one untitled "..."
                    // section.
                    if(section == null)
                    {
                        section = new DataAttSection_VM("...", parentId);
                        Sections.Add(section);
                    }
                    section.Atts.Add(new DataAttRow_VM(da));
                }
            }

        }

        /// <summary>
        /// Example: a section "Photos" with three image rows becomes "Photos (Part 1 of 3)",
        /// "Photos (Part 2 of 3)" and "Photos (Part 3 of 3)". Each new section holds one row and
        /// keeps the original parent id and PDF flag. Other sections keep their place in the order.
        /// Running this again changes nothing, because every split section has one row.
        /// </summary>
        public void BreakImagesUpIntoIndividualSections()
        {
            List<DataAttSection_VM> newSections = new List<DataAttSection_VM>();
            if (Sections == null)
            {
                return;
            }
            DataAttSection_VM newSection = null;
            string headerName = "";
            int pageNo = 0;
            foreach (DataAttSection_VM section in Sections)
            {
                if(section.IsAllImageAttributes())
                {
                    pageNo = 1;
                    headerName = section.Header;
                    foreach (DataAttRow_VM datt in section.Atts)
                    {
                        newSection = new DataAttSection_VM($"{headerName} (Part {pageNo} of {section.Atts.Count})", section.Parent_id);
                        newSection.ExcludeFromPdf = section.ExcludeFromPdf;
                        newSection.Atts.Add(datt);
                        newSections.Add(newSection);
                        pageNo++;
                    }
                } else
                {
                    newSections.Add(section);
                }
            }
            Sections = newSections;
        }

    }
}
