/*
 * Builds the upload popup in code: two captioned lists and a Close button. Every binding is a
 * property name resolved against the binding context: UploadQueueCaption, Items,
 * TransactionListCaption and Transactions. The binding context must be an Upload_VM, because Close
 * casts to it and calls PopupCallback. PopupCallback pops the popup and reports back to the page
 * or view that opened it.
 */
using Mopups.Pages;

namespace Telbevex.MobileMAUI.Popups.Upload;

/// <summary>
/// The upload popup over the app's uploader (Upload_VM): the queue of change sets waiting or uploading, and the past uploads.
/// </summary>
public class UploadPopup : PopupPage
{
    public UploadPopup()
    {
        Title = "Uploads";

        var queueCaption = new Label { FontAttributes = FontAttributes.Bold };
        queueCaption.SetBinding(Label.TextProperty, "UploadQueueCaption");
        // Queue rows reach the description through each item's cs4m, while history rows bind
        // Activity_Description directly, so the two lists hold different item types.
        var queue = new CollectionView { ItemTemplate = new DataTemplate(() => Row("cs4m.Activity_Description", "Message")) };
        queue.SetBinding(ItemsView.ItemsSourceProperty, "Items");

        var historyCaption = new Label { FontAttributes = FontAttributes.Bold };
        historyCaption.SetBinding(Label.TextProperty, "TransactionListCaption");
        var history = new CollectionView { ItemTemplate = new DataTemplate(() => Row("Activity_Description", "Message")) };
        history.SetBinding(ItemsView.ItemsSourceProperty, "Transactions");

        var close = new Button { Text = "Close" };
        // The string passed is only the reason PopupCallback logs; the cast throws if the binding
        // context is not an Upload_VM.
        close.Clicked += async (s, e) => await ((Upload_VM)BindingContext).PopupCallback(GetType().Name + " close tapped");

        var stack = new VerticalStackLayout { Padding = new Thickness(10) };
        // The array order is the on-screen order, top to bottom.
        foreach (var view in new View[] { new Label { Text = "Upload queue" }, queueCaption, queue, new Label { Text = "Upload history" }, historyCaption, history, close })
            stack.Children.Add(view);
        Content = new Border { Content = stack, Margin = new Thickness(20) };
    }

    /// <summary>
    /// Each row is two stacked labels whose binding paths resolve against the list item: line1 in
    /// normal text, line2 smaller and grey.
    /// </summary>
    static View Row(string line1, string line2)
    {
        var label1 = new Label();
        label1.SetBinding(Label.TextProperty, line1);
        var label2 = new Label { FontSize = 12, TextColor = Colors.DarkGray };
        label2.SetBinding(Label.TextProperty, line2);
        var row = new VerticalStackLayout();
        row.Children.Add(label1);
        row.Children.Add(label2);
        return row;
    }
}
