/*
 * ColorScheme holds four colours, keyed by theme and selection state. BaseTabItem_VM is a tab or
 * menu entry with text, an optional glyph, a count, visibility and selection. Its
 * CurrentColorScheme picks from the item's own scheme list by IsSelected and by whether the app
 * theme is dark. Both constructors fill that list, so it is not null after construction.
 */
using System.Collections.Generic;
using System.Linq;
using Mopups;
using Mopups.Services;

namespace Telbevex.MobileMAUI.Views;


public class ColorScheme
{
    public bool IsSelected { get; set; } // false is standard, true is highlighted

    public AppTheme Theme { get; set; }

    public Color BackgroundColor { get; set; } = Colors.Yellow;

    public Color BorderColor { get; set; }

    public Color TextColor { get; set; }

    public Color GlyphColor { get; set; }

    public ColorScheme(AppTheme theme, bool isSelected, Color backgroundColor, Color borderColor, Color textColor, Color glyphColor)
    {
        Theme = theme;
        IsSelected = isSelected;
        BackgroundColor = backgroundColor;
        BorderColor = borderColor;
        TextColor = textColor;
        this.GlyphColor = glyphColor;
    }
}

public class BaseTabItem_VM : Base_VM
{
    #region INotifyPropertyChanged_Fields
    private string _Text;

    public List<ColorScheme> ColorSchemes { get; private set; }

    public ColorScheme CurrentColorScheme
    {
        get
        {
            App app = (App)Microsoft.Maui.Controls.Application.Current;

            // Dark is chosen when either the user-set theme or the system-requested theme is Dark.
            // For example, an unspecified user theme on a dark system still takes the dark branch.
            // The light branch does not filter by theme, so it relies on the light scheme being
            // added first.
            if (app.UserAppTheme == AppTheme.Dark || Microsoft.Maui.Controls.Application.Current.UserAppTheme == AppTheme.Dark || app.RequestedTheme == AppTheme.Dark)
            {
                // black mode on
                return ColorSchemes.FirstOrDefault(x => x.IsSelected == this.IsSelected && x.Theme == AppTheme.Dark);
            }
            else
            {
                // light mode on
                return ColorSchemes.FirstOrDefault(x => x.IsSelected == this.IsSelected);
            }
        }
    }

    public string Text
    {
        set { _Text = value; RaisePropertyChanged("Text"); }
        get { return _Text; }
    }

    public string GlyphIcon { get; set; }

    private int _itemCount;


    #endregion

    #region INotifyPropertyChanged_Properties
    public int itemCount
    {
        set { _itemCount = value; RaisePropertyChanged("itemCount"); }
        get { return _itemCount; }
    }

    /// <summary>
    /// Unlike Text and itemCount, this property and isItemCountVisible raise no change
    /// notification, so changes made after binding do not reach the view.
    /// </summary>
    public bool isVisible { get; set; }

    public bool isItemCountVisible { get; set; }

    #endregion

    private bool _isSelected;

    public bool IsSelected
    {
        set 
        {
            _isSelected = value; RaisePropertyChanged("IsSelected"); 
            // CurrentColorScheme has no setter and is derived from IsSelected, so it is announced
            // here to make bound colours refresh.
            RaisePropertyChanged("CurrentColorScheme"); 
        }
        get { return _isSelected; }
    }

    public BaseTabItem_VM() : base(false)
    {       
        InitColorSchemes();
    }

    public BaseTabItem_VM(string text, bool autoGlyph) : base(false)
    {
        Text = text;

        if (autoGlyph)
        {
            // Text is matched exactly and case-sensitively; any other text leaves GlyphIcon null.
            switch (text)
            {
                case "Refresh":
                    GlyphIcon = "\ue52f"; //refresh-cw-01
                    break;
                case "Toggle light/dark mode":
                    GlyphIcon = "\ue8f1"; //moon-02
                    break;
                case "Release notes":
                    GlyphIcon = "\ue43b"; //file-06
                    break;
                case "App information":
                    GlyphIcon = "\ue99e"; //settings-02
                    break;
                case "Clear local cache":
                    GlyphIcon = "\ue149"; //delete-03
                    break;
                case "Debug logs":
                    GlyphIcon = "\ue0ed"; //bug-02
                    break;
                case "Sign out":
                    GlyphIcon = "\ue3ca"; //log-out-04
                    break;
            }
        }

        InitColorSchemes();

    }

    private void InitColorSchemes()
    {
        // Each call replaces the list with two unselected schemes, light then dark. The light
        // lookup in CurrentColorScheme depends on this order.
        ColorSchemes = new List<ColorScheme>();        
        ColorSchemes.Add(new ColorScheme(AppTheme.Light,false, Color.FromRgb(238, 238, 238), Color.FromRgb(204,204,204), Colors.Gray, Colors.DodgerBlue));
        ColorSchemes.Add(new ColorScheme(AppTheme.Dark, false, Color.FromRgb(22, 22, 22), Color.FromRgb(204, 204, 204), Colors.Gray, Colors.DodgerBlue));
    }
}
