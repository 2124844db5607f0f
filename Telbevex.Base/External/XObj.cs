/*
 * XObj is an Obj that reports its type as DADXObj and adds a project number, an optional
 * modification time, summary attributes and free-form display strings. IsImageFile and IsPdfFile
 * classify the object from the first system attribute whose D is exactly "FileExtension". Both
 * return false when that attribute or its value is missing. The static GetIconName needs no
 * instance. It picks an icon file name from a data-source category and the two integers a and b.
 * Only the DAD_v13 and DAD_v14 categories have a mapping.
 */
using System;
using System.Collections.Generic;
using Telbevex.Base.Objects;

namespace Telbevex.Base.External
{
	public class XObj : Obj
	{

        public override ObjTypes A
        {
            get { return ObjTypes.DADXObj;}
        }
        protected List<DataAtt> _SummaryAtts;
        //EXTERNAL OBJECT:
        public DateTime? LastModified { get; set; }
        public int Project { get; set; }
        /// <summary>
        /// Created empty on first read, so callers can add to it without a null check. Assigning
        /// null makes the next read build a fresh empty list.
        /// </summary>
        public virtual List<DataAtt> SummaryAtts { get { if (_SummaryAtts==null){_SummaryAtts = new List<DataAtt>();}return _SummaryAtts; } set{_SummaryAtts=value;}}

        //---------------------
        // EXTRA FIELDS
        //---------------------
        public string LocationString { get; set; }
        public string TypeString { get; set; }
        public string IconString { get; set; }
        public string LayerString { get; set; }
        public string OtherString { get; set; }

        /// <summary>
        /// List.Find returns the first attribute whose D matches case-sensitively, or null. The
        /// extension value is lowercased and tested by substring, so "PNG", ".jpg" and "image/jpeg"
        /// all return true. "gif" and "tiff" return false.
        /// </summary>
        public bool IsImageFile()
        {
            if (this.SystemAtts == null) return false;

            var dataAtt_extension = this.SystemAtts.Find(x => x.D == "FileExtension");

            if (dataAtt_extension == null || dataAtt_extension.DataRec == null) return false;

            if (dataAtt_extension.DataRec.vString().ToLower().Contains("png") || dataAtt_extension.DataRec.vString().ToLower().Contains("jpg") || dataAtt_extension.DataRec.vString().ToLower().Contains("jpeg"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same lookup as IsImageFile, with a lowercase substring test for "pdf". "PDF" and ".pdf"
        /// both return true.
        /// </summary>
        public bool IsPdfFile()
        {
            if (this.SystemAtts == null) return false;

            var dataAtt_extension = this.SystemAtts.Find(x => x.D == "FileExtension");

            if (dataAtt_extension == null || dataAtt_extension.DataRec == null) return false;

            if (dataAtt_extension.DataRec.vString().ToLower().Contains("pdf"))
            {
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Under DAD_v13 or DAD_v14, a selects the icon family and b refines only folders and pivot
        /// trees. For example, a = 14 with b = 1330 gives "ic_folder_red.png", and a = 59 with b =
        /// 42 falls to "ic_tree_blue.png". An unmatched a, LorvoTec and any other category all give
        /// "ic_unknown_blue.png".
        /// </summary>
        public static string GetIconName(DbConnInfo.Category dataSourceType, int a, int b)
        {
            switch(dataSourceType)
            {
                case DbConnInfo.Category.DAD_v13:
                case DbConnInfo.Category.DAD_v14:
                    switch (a)
                    {
                        case 27://AttributeType
                            return "ic_attribute_blue.png";
                        case 9://TagType
                            return "ic_tagged_blue.png";
                        case 10://InterConnector
                            return "ic_cable_blue.png";
                        case 69://Component
                            return "ic_filter_blue.png";
                        case 14://Folder
                            switch (b)
                            {
                                case 1053://Discipline
                                    return "ic_folder_gold.png";
                                case 1330://SubProject
                                case 1434://ProcessLocation
                                case 1466://Contract
                                    return "ic_folder_red.png";
                                case 1317://System
                                case 1444://Drawing
                                    return "ic_folder_green.png";
                                default:
                                    return "ic_folder_blue.png";
                            }
                        case 59://PivotTree
                            switch (b)
                            {
                                case 1295://DocumentTree
                                    return "ic_tree_black.png";
                                case 1342://FunctionalBreakdown
                                    return "ic_tree_black.png";
                                case 1278://Project
                                    return "ic_tree_black.png";
                                default:
                                    return "ic_tree_blue.png";
                            }
                        default:
                            return "ic_unknown_blue.png";
                    }

                case DbConnInfo.Category.LorvoTec:
                default:
                    return "ic_unknown_blue.png";
            }
        }

        public override string ToString()
        {
            return base.ToString();
        }
    }
}
