/*
 * Builds the MAUI app and holds shared static values. CreateMauiApp first assigns the popup
 * navigator, then registers the app, the toolkit, barcode scanning, UraniumUI, fonts and Mopups
 * before building. Module1 keeps that navigator, string constants named for secure storage, and
 * two helpers that map an Obj to a glyph colour and icon from its A, B and C fields.
 */
using CommunityToolkit.Maui;
using Microsoft.Maui.Hosting;
using Microsoft.Maui.Controls.Hosting;
using Microsoft.Maui.Graphics;
using UraniumUI;
using UraniumUI.Material;
using Mopups.Services;
using Mopups.Interfaces;
using Mopups.Hosting;
using BarcodeScanning;
using Telbevex.Base.Objects;

using Microsoft.Maui.Controls;

namespace Telbevex.MobileMAUI;


public static class MauiProgram
{
	public static MauiApp CreateMauiApp()
	{
        // Assigned before the builder runs, so any code that reads Module1.popupNavigation after
        // startup finds it set.
        Module1.popupNavigation = new PopupNavigation();

		MauiAppBuilder builder = MauiApp.CreateBuilder();

		builder
            .UseMauiApp<App>()
            .UseMauiCommunityToolkit()
            .UseBarcodeScanning()
            .UseUraniumUI()
            .UseUraniumUIMaterial()
            .ConfigureFonts(fonts =>
			{
				// Each font file is registered under the alias that follows it, and that alias is
				// the name used to refer to the font.
				fonts.AddFont("OpenSans-Regular.ttf", "OpenSansRegular");
				fonts.AddFont("OpenSans-Semibold.ttf", "OpenSansSemibold");
				fonts.AddFont("MaterialIcons.ttf", "MaterialIcons");
                
            })
           .ConfigureMopups()
            ;

        return builder.Build();
	}
}

public static class Module1 
{
    public static IPopupNavigation popupNavigation;

    public const bool IsCallInfoAvailable = true;

    public const string SecureStorage_ApiValue = "ApiValue";
    public const string SecureStorage_AuthMethod = "AuthMethod";
    public const string SecureStorage_AuthPass = "AuthPass";
    public const string SecureStorage_AuthUser = "AuthUser";
    public const string SecureStorage_MSALpreviousSignInName = "PreviousSignInName";
    public const string SecureStorage_ShowCompletedActivities = "ShowCompletedActivities";
    public const string SecureStorage_TravelMode = "TravelMode";
    public const string SecureStorage_CurrentAppTheme = "CurrentAppTheme";

    public static Color GlyphColorForObj(Obj o)
    {
        // A null object gets the default colour, as does any object that is not an Activity.
        if (o is null)
            return Colors.DodgerBlue;

        if (o.A == ObjTypes.Activity)
        {
            // Only the C values listed here change the colour. An Activity with C 1330 is red,
            // while an Asset with C 1330 gets the default.
            switch (o.C)
            {
                case 1053:
                case 1295:
                    return Colors.Gold;
                case 1330:
                case 1342:
                case 1434:
                case 1466:
                    return Colors.Red;
                case 1278:
                case 1317:
                case 1444:
                    return Colors.Green;
            }
        }

        return Colors.DodgerBlue;
    }

    public static string GlyphIconForObj(Obj o)
    {
        if (o is null)
            return "\uece8";

        // Activities are told apart by B, and when B is 14 also by C. B 14 with C 1819 gets its
        // own icon, while other C values share the default activity icon.
        switch (o.A)
        {
            case ObjTypes.Activity:
                switch (o.B)
                {
                    case 9:
                        return "\ueb36";
                    case 10:
                        return "\ue9de";
                    case 14:
                        if (o.C == 1819)
                            return "\ued0b";
                        return "\ue294";
                    default:
                        return "\ue294";
                }
            case ObjTypes.AssetGroup:
                return "\ue06e";
            case ObjTypes.Asset:
                return "\ue502";
            case ObjTypes.Document:
                return "\ue164";
            default:
                return "\ue294";
        }
    }
}
