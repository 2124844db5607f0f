/*
 * Manages a geolocation cell. It shows coordinate text, decides whether the cell is visible, opens
 * the coordinates in the platform map app and fills them from the device's GPS. Every constructor
 * and Update route the value through Refresh, which keeps BindableValue, HasValidValue and
 * IsVisible consistent. The coordinate text written by Update uses the same "Latitude: …,
 * Longitude: …, Altitude: …" layout that Map strips and splits. GetChange reports the text when it
 * differs from OriginalStringValue.
 */
using Telbevex.Base.Objects;
using Telbevex.MobileMAUI.Pages;
using Telbevex.MobileMAUI.Popups;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;
using Microsoft.Maui.Devices.Sensors;
using System.Globalization;

namespace Telbevex.MobileMAUI.Views.DataCarousel;

public class GeoCell_VM : MobileDataAtt_VM
{
    private string _val = string.Empty;
    /// <summary>
    /// Backing flags for HasValidValue and IsVisible; both are set only through Refresh in this
    /// class.
    /// </summary>
    private bool _HasValidValue;
    private bool _isVisible = false;

    public string ActivityName { get; set; }
    public string BindableValue
    {
        get => _val;
        set
        {
            _val = value;
            RaisePropertyChanged(nameof(BindableValue));
        }
    }
    public bool HasValidValue
    {
        get => _HasValidValue;
        set
        {
            // Notification is skipped when the value is unchanged.
            if (value == _HasValidValue)
                return;
            _HasValidValue = value;
            RaisePropertyChanged(nameof(HasValidValue));
        }
    }
    /// <summary>
    /// Inverse of isReadOnly, for binding an edit control's visibility.
    /// </summary>
    public bool IsEditable { get { return !isReadOnly; } }
    public bool IsVisible
    {
        get => _isVisible;
        set
        {
            _isVisible = value;
            RaisePropertyChanged(nameof(IsVisible));
        }
    }


    /// <summary>
    /// Read-only cell with no data; Refresh is not called, so the value stays empty and the cell
    /// hidden.
    /// </summary>
    public GeoCell_VM(BasePage_VM parentPage_vm)
        : base(parentPage_vm, null, null, true)
    {
    }
    
    public GeoCell_VM(BasePage_VM parentPage_vm, DataAtt da, string? existing_changeset_value, bool isReadOnly, List<DataSignoff_VM> signoffs, string activityName)
        : base(parentPage_vm, da, existing_changeset_value, isReadOnly)
    {        
        string s = null;
        if (da != null && da.DataRec != null)
            s = da.DataRec.vString();
        if (existing_changeset_value != null)
            s = existing_changeset_value;

        Refresh(activityName, s);
        this.signoffs = signoffs;
    }
    /// <summary>
    /// Read-only display of coordinates that are not tied to a data attribute, so no signoffs are
    /// set.
    /// </summary>
    public GeoCell_VM(BasePage_VM parentPage_vm, string activityName, string geoCoordsValue)
        : base(parentPage_vm, null, null, true)
    {
        Refresh(activityName, geoCoordsValue);
    }

    public override ChangeSet_DataChange GetChange()
    {
        if (OriginalStringValue == BindableValue)
            return null;
        return new ChangeSet_DataChange() { DataAtt_id = da.id, v = BindableValue };
    }

    public void Refresh(string activityName, string geoCoordsValue)
    {
        ActivityName = activityName;
        BindableValue = geoCoordsValue;
        // Empty text and the exact string "0,0,0" count as no location. A read-only cell without a
        // location is hidden, while an editable one stays visible so it can be filled.
        HasValidValue = geoCoordsValue != null && geoCoordsValue.Length > 0 && geoCoordsValue != "0,0,0";
        IsVisible = HasValidValue || !isReadOnly;
    }

    public async Task Map(int find0_navigate1)
    {
        // Labels are removed before splitting on commas. For example, "Latitude: 51.5, Longitude:
        // -0.12, Altitude: 30" gives "51.5", " -0.12" and " 30". Parsing with the invariant
        // culture accepts the leading space and the dot decimal. Only the first two parts are
        // used.
        string[] coords = BindableValue.Replace("Latitude: ", "").Replace("Longitude: ", "").Replace("Altitude: ", "").Split(',');
        if (coords.Length < 2)
        {
            await parentPage_vm.DisplayAlert("Invalid Format", "The geo-coords were in an unrecognised format. " + BindableValue, "Cancel");
            return;
        }
        Location location = new Location(
            double.Parse(coords[0], CultureInfo.InvariantCulture),
            double.Parse(coords[1], CultureInfo.InvariantCulture));
        // A value of 0 opens the location labelled with ActivityName; any other value starts
        // driving navigation instead.
        if(find0_navigate1 == 0)
        {
            MapLaunchOptions launchOpts = new MapLaunchOptions
            {
                Name = ActivityName
            };
            await Microsoft.Maui.ApplicationModel.Map.OpenAsync(location, launchOpts);
        }
        else
        {
            MapLaunchOptions launchOpts = new MapLaunchOptions
            {
                NavigationMode = NavigationMode.Driving
            };
            await Microsoft.Maui.ApplicationModel.Map.OpenAsync(location, launchOpts);
        }
    }
    public async Task Update()
    {
        string rtnStr = "";
        // Kept so that a failed fetch restores the earlier coordinates rather than leaving the
        // placeholder or error text in the cell.
        string previousValue = BindableValue;
        bool gotLocation = false;
        LoadingGpsCoords gps = new LoadingGpsCoords();
        Mopups.Services.PopupNavigation pn = new();
        try
        {
            this.IsBusy = true;
            // Placeholder shown while the loading popup is up; Refresh in finally always replaces
            // it.
            BindableValue = "Fetching GPS data...";
            await pn.PushAsync(gps, true);
            Location location = await Geolocation.GetLocationAsync(new GeolocationRequest()
            {
                DesiredAccuracy = GeolocationAccuracy.Best,
            });

            if (location == null)
            {
                rtnStr = "Unable to determine location";
                // The return still runs the finally block, which restores the previous value and
                // shows this message.
                return;
            }
            // Invariant formatting keeps dots as decimal separators, so Map can parse the text on
            // any device culture.
            rtnStr = FormattableString.Invariant($"Latitude: {location.Latitude}, Longitude: {location.Longitude}, Altitude: {location.Altitude}");
            gotLocation = true;
           
        }
        catch (Exception ex)
        {
            rtnStr = "Error: " + ex.Message;
        }
        finally
        {
            this.IsBusy = false;
            // Refresh recomputes validity and visibility for whichever value is kept.
            Refresh(ActivityName, gotLocation ? rtnStr : previousValue);
            await pn.PopAsync();
            // The alert comes after the popup is removed and only on failure; a success updates
            // silently.
            if (!gotLocation)
                await parentPage_vm.DisplayAlert("GPS", rtnStr, "OK");
        }
    }

}
