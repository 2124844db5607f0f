using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Telbevex.Base.CompositeObjects;
using Telbevex.Base.ViewModels;
using Telbevex.Base.Objects;
using Telbevex.MobileMAUI.Pages;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;
using ActivityAssignmentAndPlan = Telbevex.Base.CompositeObjects.ActivityAssignmentAndPlan;
using Microsoft.Maui.Devices;

namespace Telbevex.MobileMAUI.Views.DataCarousel
{
    /// <summary>
    /// Builds sections of cell view models from a flat att list and gathers their edits into
    /// changeset entries.
    /// </summary>
    public class MobileData_VM : BaseView_VM
    {
        public ActivityFullyLoaded afl { get; set; }
        public ChangeSetForMobile ExistingChangeSet { get; private set; }
        public bool IsReadOnly { get; set; }
        public ObservableCollection<MobileDataSection_VM> Sections { get; private set; }

        public bool ShowDataSignoffs { get; set; }
        public bool ShowLastEditInfo { get; set; }

        public List<string> TeamAbbrevs { get; set; } // used for Data signoff widget

        public MobileData_VM(BasePage_VM parentPage_vm) : base(parentPage_vm) 
        {
            Sections = new ObservableCollection<MobileDataSection_VM>();
        }
        /// <summary>
        /// Parameterless form with no parent page.
        /// </summary>
        public MobileData_VM() : this(null) { }
        //each reuse of this ViewModel (say after Processed is called) should clear the Sections, removes all intializing data
        public override void ResetOnMainThread()
        {
            base.ResetOnMainThread();
            afl = null;
            ExistingChangeSet = null;
            // Every Init appends sections, so without this clear a reused view would show its
            // cells twice. IsReadOnly and ShowLastEditInfo are not reset here.
            Sections.Clear();
            TeamAbbrevs = null;
            ShowDataSignoffs = false;
        }

        public void Init(ActivityFullyLoaded afl,
            List<DataAtt> atts,
            bool isEditable,
            ChangeSetForMobile existingChangeSet)
        {
            // ShowDataSignoffs, ExistingChangeSet and TeamAbbrevs must all be set before
            // CommonInit. Cell creation and AddSection read them.
            this.afl = afl;
            string activityName = "";
            if (afl != null)
            {
                ShowDataSignoffs = afl.isDataSignoffsEnabled;                  //turns off data signoffs when needed
                if (DeviceInfo.Platform == DevicePlatform.iOS)  //disable for devices which do not yet support IncludeBlobs
                {
                    ShowDataSignoffs = false;
                }
                if (afl.Activity != null)
                {
                    activityName = afl.Activity.D;
                }
            }

            IsReadOnly = !isEditable;                                      //set to inverse of editable
            ExistingChangeSet = existingChangeSet;

            //populate the array of Abbreviations of teams if showing Data Signoffs, will be used to initialize dataSignoff cells, their signoffs, and their ActivityAssignmentsAndPlans
            //can be null for non-field activities or standard data views
            if (ShowDataSignoffs)
            {
                // Filled in assignment order, the same order LoadSignoffsForDataAtt uses for the
                // signoff widgets, so position i names the team of widget i. When signoffs are
                // off, TeamAbbrevs keeps its current value.
                TeamAbbrevs = new List<string>();  // create empty array of strings
                //populate array of strings, this will also determine the number of teams in the DataSignoffCell_VM and MobileData_VM.Init
                foreach (ActivityAssignmentAndPlan assignmentPlan in afl.Activity.Assignments)
                {
                    TeamAbbrevs.Add(assignmentPlan.Parent.SystemAtts[3].DataRec.vString());         // element 3 of each Team equals the Abbreviation of the team
                }

            }

            //use common initialization code
            CommonInit(activityName, atts);
        }

        /// <summary>
        /// Initialization for Simulation viewing from library.
        /// </summary>
        /// <param name="_template"></param>
        public void Init(ActivityTemplate _template, bool isEditable)
        {
            // afl, ExistingChangeSet and ShowDataSignoffs are not touched and keep their current
            // values.
            IsReadOnly = !isEditable;
            CommonInit("", _template.TemplateAtts);
        }

        /// <summary>
        /// Initialization for Simulation viewing from changeset's.
        /// </summary>
        /// <param name="simObjName">Name of the simulation obj.</param>
        /// <param name="atts"></param>
        public void Init(string simObjName, List<DataAtt> atts)
        {
            // Always read-only. Changeset and signoff state keep their current values.
            IsReadOnly = true;
            CommonInit(simObjName, atts);
        }
        /// <summary>
        /// Method creates "Cell" view models (each for a different data Type) and adds them into their category DataSection
        /// </summary>
        /// <param name="activityName"></param>
        /// <param name="atts"> List of DataAtts contained in the View </param>
        private void CommonInit(string activityName, List<DataAtt> atts)
        {
            // A null or empty list yields one "Empty" section and leaves IsLoaded and IsVisible
            // unchanged.
            if (atts == null || atts.Count == 0)
            {
                AddSection("Empty");
                return;
            }

            MobileDataSection_VM section = null;
            // Read once for the whole loop and passed on as the currently active team id when
            // building signoff widgets.
            int TeamAE_id = ((App)Microsoft.Maui.Controls.Application.Current).telbevexCaptu.team.E;
            foreach (DataAtt att in atts)
            {
                //Have to Force first group to be Activity Level, otherwise data section will not be created and the group atts will populate
                if (att.C == DataAtt.DataTypes.Group)
                {
                    // Group atts only start a new section and get no cell. Atts before the first
                    // group go into a "..." section.
                    section = AddSection(att.D);
                }
                else
                {
                    if (section == null)
                    {
                        section = AddSection("...");
                    }

                    //load existing change set value for DataAtt, 
                    string existing_changeset_value = LoadExistingChangeObjForDataAtt(att.id);
                    // Null whenever data signoffs are off.
                    bool? existing_changeset_signoff = LoadExistingSignoffObjForDataAtt(att.id);

                    //this method checks the data att type and calls the appropriate 
                    //initialization method for that type of function, it creates a Data
                    //Cell of some sort with different capabilities depending
                    switch (att.C)
                    {
                        case DataAtt.DataTypes.Barcode:
                            section.Atts.Add(new BarcodeCell_VM(parentPage_vm, att, existing_changeset_value, IsReadOnly, LoadSignoffsForDataAtt(att, TeamAE_id, existing_changeset_signoff)));
                            break;
                        case DataAtt.DataTypes.Checkbox:
                            section.Atts.Add(new BooleanCell_VM(parentPage_vm, att, existing_changeset_value, IsReadOnly, LoadSignoffsForDataAtt(att, TeamAE_id, existing_changeset_signoff)));
                            break;
                        case DataAtt.DataTypes.Date:
                            // In read-only mode, Date, List, Numeric and Text use read-only cells
                            // that take no changeset value and no signoffs.
                            if (IsReadOnly)
                            {
                                section.Atts.Add(new ReadOnlyDateCell_VM(parentPage_vm, att));
                            }
                            else
                            {
                                section.Atts.Add(new EditableDateCell_VM(parentPage_vm, att, existing_changeset_value, LoadSignoffsForDataAtt(att, TeamAE_id, existing_changeset_signoff)));
                            }
                            break;
                        case DataAtt.DataTypes.GeoTag:
                            section.Atts.Add(new GeoCell_VM(parentPage_vm, att, existing_changeset_value, IsReadOnly, LoadSignoffsForDataAtt(att, TeamAE_id, existing_changeset_signoff),activityName)); //actname = activityName for building Geo photo
                            break;
                        // BlobFile, ImageBlock, TextBlock, URL and Formula cells are always
                        // read-only, with no changeset value and no signoffs.
                        case DataAtt.DataTypes.BlobFile:           //block images and files (do not have their own desicated Cell class, use FileBlock)
                            FileBlockCell_VM fileBlock = new FileBlockCell_VM(parentPage_vm, att);

                            section.Atts.Add(fileBlock);
                            break;
                        case DataAtt.DataTypes.URL:
                        case DataAtt.DataTypes.Formula:
                            if (att.C == DataAtt.DataTypes.URL)
                            {
                                section.Atts.Add(new HyperlinkCell_VM(parentPage_vm, att));
                            }
                            else
                            {
                                section.Atts.Add(new ReadOnlyTextCell_VM(parentPage_vm, att));
                            }
                            break;
                        case DataAtt.DataTypes.ImageBlock:
                            ImageBlockCell_VM ib = new ImageBlockCell_VM(parentPage_vm, att);
                            section.Atts.Add(ib);
                            break;
                        case DataAtt.DataTypes.TextBlock:
                            TextBlockCell_VM tab = new TextBlockCell_VM(parentPage_vm, att);
                            section.Atts.Add(tab);
                            break;
                        case DataAtt.DataTypes.List:
                            if (IsReadOnly)
                            {
                                section.Atts.Add(new ReadOnlyTextCell_VM(parentPage_vm, att));
                            }
                            else
                            {
                                section.Atts.Add(new EditablePicklistCell_VM(parentPage_vm, att, existing_changeset_value, LoadSignoffsForDataAtt(att, TeamAE_id, existing_changeset_signoff)));
                            }
                            break;
                        case DataAtt.DataTypes.Numeric:
                            if (IsReadOnly)
                            {
                                section.Atts.Add(new ReadOnlyTextCell_VM(parentPage_vm, att));
                            }
                            else
                            {
                                section.Atts.Add(new EditableNumericCell_VM(parentPage_vm, att, existing_changeset_value, LoadSignoffsForDataAtt(att, TeamAE_id, existing_changeset_signoff)));
                            }
                            break;
                        case DataAtt.DataTypes.Text:
                            if (IsReadOnly)
                            {
                                section.Atts.Add(new ReadOnlyTextCell_VM(parentPage_vm, att));
                            }
                            else
                            {
                                section.Atts.Add(new EditableTextCell_VM(parentPage_vm, att, existing_changeset_value, LoadSignoffsForDataAtt(att, TeamAE_id, existing_changeset_signoff)));
                            }
                            break;
                        default:
                            // The base cell's GetChange returns null, so edits of other types are
                            // never collected.
                            section.Atts.Add(new MobileDataAtt_VM(parentPage_vm, att, existing_changeset_value, IsReadOnly));
                            break;
                    }
                }
            }

            RaisePropertyChanged("Sections");
            IsLoaded = true;
            IsVisible = true;   //changes visibility to TRUE
        }

        /// <summary>
        /// Creates and adds a Data Section with a given 'Header'
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        private MobileDataSection_VM AddSection(string d)
        {
            MobileDataSection_VM dataSection = new MobileDataSection_VM(parentPage_vm, d, TeamAbbrevs);
            Sections.Add(dataSection);
            return dataSection;
        }

        /// <summary>
        /// The first matching entry wins. Null means no pending change, which is different from "",
        /// a pending empty value.
        /// </summary>
        public string LoadExistingChangeObjForDataAtt (int da_id)
        {
            if (ExistingChangeSet != null)
            {
                if (ExistingChangeSet.DataChanges != null)
                {
                    foreach (Tuple<int, string> datachange in ExistingChangeSet.DataChanges)
                    {
                        if (datachange.Item1 == da_id)
                        {
                            return datachange.Item2;   //return changeset value IF data att id matchs this att
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Null when signoffs are off, there is no changeset, or the att has no entry.
        /// </summary>
        private bool? LoadExistingSignoffObjForDataAtt(int da_id)
        {
            if (ShowDataSignoffs == false) { return null; }
            if (ExistingChangeSet != null)
            {
                if (ExistingChangeSet.DataSignoffs != null)
                {
                    foreach (Tuple<int, bool> datasignoff in ExistingChangeSet.DataSignoffs)
                    {
                        if (datasignoff.Item1 == da_id)
                        {
                            return datasignoff.Item2;           //return changeset DataSignoff approval value IF data att id matchs this att
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// One widget per team assignment, in assignment order. Approval comes from the stored
        /// signoff for this att and team, or false when none is stored. Returns null when signoffs
        /// are off or there is no activity.
        /// </summary>
        private List<DataSignoff_VM> LoadSignoffsForDataAtt(DataAtt da, int currentlyActiveTeamAE_id, bool? existing_changeset_value)
        {
            if (ShowDataSignoffs == false)
            {
                return null;
            }

            if (afl == null) { return null; }

            List<DataSignoff_VM> results = new List<DataSignoff_VM>();
            Base.ViewModels.DataSignoff_VM dsvm_dbResult = null;

            List<Base.ViewModels.DataSignoff_VM> all = afl.DataSignoffs;
            foreach (ActivityAssignmentAndPlan plan in afl.Activity.Assignments)
            {
                bool isApproved = false;

                if(all != null)
                {
                    dsvm_dbResult = all.FirstOrDefault(x => x.idD == da.id  && x.TeamAE_id == plan.Parent.id);
                }

                if (dsvm_dbResult != null)
                {
                    isApproved = dsvm_dbResult.IsApproved;
                }

                //create new view model which represents the widget
                DataSignoff_VM dsvm = new DataSignoff_VM(da, da.id, plan.Parent.id, isApproved, currentlyActiveTeamAE_id);
                // Only the enabled widget takes the pending changeset approval.
                if (dsvm.IsEnabled && existing_changeset_value != null)    //overwrite signoff with existing change value (no need to load old signoff when widget is disabled)
                {
                    dsvm.IsApproved = (bool)existing_changeset_value;
                }
                results.Add(dsvm);
            }
            return results;
        }


        public List<ChangeSet_FileAddition> GetBlobDataChanges()
        {
            List<ChangeSet_FileAddition> changes = new List<ChangeSet_FileAddition>();


            return changes;

        }

        /// <summary>
        /// Iterates through the Data structure and pulls changes from each of the data cells
        /// </summary>
        /// <returns></returns>
        public List<ChangeSet_DataChange> GetDataChanges()
        {
            // Walks the sections in display order and adds one entry per changed cell. An
            // exception from any cell propagates and stops the collection.
            List<ChangeSet_DataChange> changes = new List<ChangeSet_DataChange>();

            foreach (MobileDataSection_VM section in Sections)
            {
                foreach (MobileDataAtt_VM cell in section.Atts)
                {
                    try
                    {
                        ChangeSet_DataChange change = cell.GetChange();
                        if (change != null)
                        {
                            changes.Add(change);
                        }
                    }
                    catch (Exception e)
                    {
                        throw;
                    }
                }
            }
            return changes;
        }

        //very similar to GetDataChanges, but here we loop through cell value, and instead
        //of grabbing GetChange() of a cell, we grab its signoff   :data signoffs
        public List<ChangeSet_SignOff> GetSignoffs()
        {
            // Adds one entry per cell whose enabled signoff's approval differs from that cell's
            // baseline.
            List<ChangeSet_SignOff> signoffs = new List<ChangeSet_SignOff>();

            foreach (MobileDataSection_VM section in Sections)
            {
                foreach (MobileDataAtt_VM cell in section.Atts)
                {
                    ChangeSet_SignOff signoff = cell.GetSignoff();
                    if (signoff != null)
                    {
                        signoffs.Add(signoff);
                    }

                }
            }
            return signoffs;
        }


    }
}
