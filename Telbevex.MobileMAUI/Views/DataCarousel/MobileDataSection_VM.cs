/*
 * Holds a header and the cell view models under it. MobileData_VM creates each section through
 * AddSection in attribute order and appends cells to Atts until the next Group attribute.
 */
using System.Collections.Generic;
using Telbevex.MobileMAUI.Pages;

namespace Telbevex.MobileMAUI.Views.DataCarousel
{
    public class MobileDataSection_VM : BaseView_VM
    {
        public string Header { get; set; }
        /// <summary>
        /// Same list instance as MobileData_VM.TeamAbbrevs, and may be null when data signoffs are
        /// off.
        /// </summary>
        public List<string> TeamAbbrevs { get; set; }
        public List<MobileDataAtt_VM> Atts { get; set; } = new List<MobileDataAtt_VM>();
        /// <summary>A data tab shows its one section in DataCarouselView.</summary>
        public List<MobileDataSection_VM> Sections => new List<MobileDataSection_VM> { this };

        public MobileDataSection_VM(BasePage_VM parentPage_vm, string header, List<string> teamAbbrevs) : base(parentPage_vm)
        {
           Header = header;
           TeamAbbrevs = teamAbbrevs;
        }
    }
}
