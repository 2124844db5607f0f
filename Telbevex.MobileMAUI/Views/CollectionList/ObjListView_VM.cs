/*
 * Holds the rows shown by a collection list and fills them according to a browse context. Init
 * must run first: it stores the context and the parent object, sets the breadcrumb header and
 * marks the view as loaded. Refresh then clears Items and rebuilds it. The rows come either from
 * lists the parent already holds (related files, user-driven events) or from a network route
 * (activity templates, related activities), and each route's call info is reported to the parent
 * page. The busy status is set around the whole load, and any exception is shown as an alert
 * instead of being passed on.
 */
using System;
using System.Collections.Generic;
using Telbevex.Base.CompositeObjects;
using Telbevex.Base.External;
using Telbevex.Base.MobileUser;
using Telbevex.Base.Objects;
using Telbevex.TrafficRouter.MobileAE;
using Microsoft.Maui.Controls;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Telbevex.MobileMAUI.Pages;
using Telbevex.MobileMAUI.Pages.DetailsActivity;
using Telbevex.MobileMAUI.Popups.SearchResults;
using static Telbevex.Base.MobileUser.Browsing;

namespace Telbevex.MobileMAUI.Views.CollectionList
{
    public class ObjListView_VM : BaseView_VM
    {
        public bool isStale { get; set; }

        bool _IsUnavailableInOfflineMode = false;
        private string _HeaderContent = "";
        bool _HeaderVisible = false;
        /// <summary>
        /// The type _parent must have depends on the context: Refresh casts it to a
        /// SimObjectWrapper, an ActivityFullyLoaded or an XObj.
        /// </summary>
        protected object _parent;
        public BrowseContexts _context { get; set; }
        private Obj _browsedObj;

        public ObservableCollection<CollItem_VM> Items { get; private set; } 
        /// <summary>
        /// These setters raise property-changed notifications so bound controls update, unlike the
        /// plain properties on CollItem_VM.
        /// </summary>
        public bool IsUnavailableInOfflineMode { get { return _IsUnavailableInOfflineMode; } set { _IsUnavailableInOfflineMode = value; RaisePropertyChanged("IsUnavailableInOfflineMode"); } }

        public string HeaderContent { get { return _HeaderContent; } set { _HeaderContent = value; RaisePropertyChanged("HeaderContent"); } }
        public bool HeaderVisible { get { return _HeaderVisible; } set { _HeaderVisible = value; RaisePropertyChanged("HeaderVisible"); } }

        public ObjListView_VM(BasePage_VM parentPage_vm) : base(parentPage_vm)
        {
            Items = new ObservableCollection<CollItem_VM>();
        }
        public virtual void Init(object parent, BrowseContexts context, string breadcrumbs)
        {
            this._context = context;
            this._parent = parent;
            this.HeaderContent = breadcrumbs;
            // The header shows only when the breadcrumbs text has at least one character; null and
            // zero-length breadcrumbs both hide it.
            this.HeaderVisible = ((breadcrumbs != null) && (breadcrumbs.Length > 0));

            var app = (Telbevex.MobileMAUI.App)Microsoft.Maui.Controls.Application.Current;
            // A parent of any type not listed here leaves _browsedObj at whatever value it already
            // had.
            if (parent == null)
            {
                _browsedObj = null;
            }
            else if (parent is ClientAssetProjectTeamUser)
            {
                _browsedObj = app.telbevexCaptu.team;
            }
            else if (parent is CollItem_VM)
            {
                _browsedObj = ((CollItem_VM)parent).o1;
            }
            
            this.IsLoaded = true;
        }

        public async Task Refresh()
        {
            try
            {
                Update_Busy_Status(true, "Loading...");

                // Items is cleared before loading, so an offline, failed or empty load leaves an
                // empty list instead of the previous rows.
                Items.Clear();

                var app = (Telbevex.MobileMAUI.App)Microsoft.Maui.Controls.Application.Current;

                // Any context without a case here leaves Items empty after the clear.
                switch (_context)
                {
                    case BrowseContexts.OfflineXObjRelatedFilesForSimObject:
                        // A null parent casts to null and the ?. check skips it. A parent of
                        // another type throws InvalidCastException, which the catch below shows as
                        // an alert.
                        var objAct = (SimObjectWrapper)_parent;
                        if (objAct?.RefFiles != null && objAct.RefFiles.Count > 0)
                        {
                            foreach (var o in objAct.RefFiles)
                            {
                                Items.Add(new CollItem_VM(parentPage_vm, _context, o));
                            }
                        }
                        break;
                    case BrowseContexts.OfflineActivityUserDrivenEvents:
                        {
                            var activityInstanceWrapper = (ActivityFullyLoaded)_parent;
                            if (activityInstanceWrapper?.Activity.UserDrivenEvents != null)
                            {
                                foreach (var tempUserDrivenEvent in activityInstanceWrapper.Activity.UserDrivenEvents)
                                {
                                    UserDrivenEventItem_VM tempvm;
                                    var eventCategory = tempUserDrivenEvent.E;
                                    // The six listed categories are left out, and every other
                                    // event becomes a UserDrivenEventItem_VM row.
                                    if (eventCategory == UserDrivenEvent.Category.o_am_o_g ||
                                        eventCategory == UserDrivenEvent.Category.o_i ||
                                        eventCategory == UserDrivenEvent.Category.o_i_o_g ||
                                        eventCategory == UserDrivenEvent.Category.o_i_m_g ||
                                        eventCategory == UserDrivenEvent.Category.o_m ||
                                        eventCategory == UserDrivenEvent.Category.o_m_o_g)
                                        continue;
                                    tempvm = new UserDrivenEventItem_VM(parentPage_vm, tempUserDrivenEvent, _context);
                                    Items.Add(tempvm);
                                }
                            }
                            break;
                        }
                    case BrowseContexts.OnlineActivityTemplateDirectory:
                        var adhocsRoute = new AdhocsRoute(app.aeParams);
                        var templates = await adhocsRoute.Go(true, false);

                        // Call info is reported before the null check, so the page receives it
                        // even when no templates come back.
                        parentPage_vm.PageHasReceivedCallInfo(app.pipeAE, adhocsRoute.callinfo);
                        if (templates != null)
                        {
                            foreach (var tempTemplate in templates)
                            {
                                var tempvm = new CollItem_VM(parentPage_vm, _context, tempTemplate);
                                Items.Add(tempvm);
                            }
                        }
                        break;
                    case BrowseContexts.OnlineXObjRelatedActivitiesForSimObject:
                        // When offline, the flag is raised and the method returns before any
                        // request is made, leaving Items empty. The finally block still clears the
                        // busy state.
                        if (!app.IsOnline())
                        {
                            IsUnavailableInOfflineMode = true;
                            return;
                        }
                        else
                        {
                            IsUnavailableInOfflineMode = false;
                        }
                        // get related activities for the browsed object
                        var objectXObj = (XObj)_parent;
                        var rel_route = new SimObjectRelatedActivitiesRoute(app.aeParams, objectXObj.id);
                        List<ActivityInstance> activities = await rel_route.Go(false, false);

                        parentPage_vm.PageHasReceivedCallInfo(app.pipeAE, rel_route.callinfo);
                        // A null result ends the load with an empty list, after the route's call
                        // info has already been passed to the page.
                        if (activities is null)
                        {
                            return;
                        }

                        foreach (var tempActivityInstance in activities)
                        {
                            var tempvm = new CollItem_VM(parentPage_vm, _context, tempActivityInstance);
                            Items.Add(tempvm);
                        }
                        break;
                }
            }
            catch (Exception e)
            { await parentPage_vm.DisplayAlert("Error",e.Message,"Ok"); }
            finally
            {
                // Runs on every exit, including the early returns and the caught exception, so the
                // busy indicator is cleared after every load.
                Update_Busy_Status(false, null);
            }
        }
    }
}
