/*
 * Chooses the cell template for each row of the collection list, based on the row's view model.
 * The five templates are built once in the constructor and reused for every row. OnSelectTemplate
 * maps a CollItem_VM to one of them using its o1 and that object's A, B and C values. The generic
 * template is the fallback for everything that matches no case.
 */
using Telbevex.MobileMAUI.Views.CollectionList.CellDataTemplates;
using Telbevex.Base.Objects;

namespace Telbevex.MobileMAUI.Views.CollectionList
{
    class CollectionListDataTemplateSelector : DataTemplateSelector
    {
        DataTemplate activityTemplate { get; set; }
        DataTemplate genericTemplate { get; set; }
        DataTemplate xObjTemplate { get; set; }
        DataTemplate maxResultsTemplate { get; set; }
        DataTemplate userDrivenEventTemplate { get; set; }

        public CollectionListDataTemplateSelector()
        {
            this.activityTemplate   = new ActivityCellDataTemplate();
            this.genericTemplate    = new GenericDataTemplate();
            this.xObjTemplate       = new XObjCellDataTemplate();
            this.maxResultsTemplate = new MaxResultsCellDataTemplate();
            this.userDrivenEventTemplate = new UserDrivenEventCellDataTemplate();
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Items that are not CollItem_VM, and EXO_PROJECT or EXO_DIRECTORY objects whose cases
            // only break, all reach the generic template at the end.
            if (item is CollItem_VM)
            {
                var collItem = (CollItem_VM)item;
                // A row with no object, such as one made by the two-number CollItem_VM
                // constructor, gets the max-results template.
                if (collItem.o1 == null)
                    return this.maxResultsTemplate;
                switch (collItem.o1.A)
                {
                    case ObjTypes.EXO_PROJECT:
                        break;
                    case ObjTypes.EXO_DIRECTORY:
                        break;
                    case ObjTypes.ACTIVITY:
                        return activityTemplate;
                    case ObjTypes.ACTIVITYTEMPLATE:
                        return genericTemplate;
                    case ObjTypes.EXO_XOBJECT:
                        // Only B equal to 14 with C other than 1819 goes to the generic template.
                        // B 14 with C 5 returns genericTemplate, while B 14 with C 1819, or B 9,
                        // returns xObjTemplate.
                        if (collItem.o1.B == 14 && collItem.o1.C != 1819)
                        {
                            return genericTemplate;
                        }
                        return xObjTemplate;
                    case ObjTypes.ACTIVITY_USERDRIVENEVENT:
                        return userDrivenEventTemplate;
                }
            }
            return genericTemplate;
        }


    }
}
