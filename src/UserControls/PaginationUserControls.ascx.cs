/*
 * Renders a pager of First, Previous, numbered page, Next and Last links and reports clicks to its
 * host through the PaginationButtonClick event. The host sets PageSize, TotalCount and
 * CurrentPageIndex, which live in ViewState so they survive postbacks, then calls BindPager. A
 * click does not move the pager itself: the handlers only raise the event with the old and new
 * indexes. The subscriber must then set CurrentPageIndex and call BindPager again.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace AssetMobileApplication.UserControls
{
    public partial class PaginationUserControls : UserControl
    {
        private const string pageTextLabelFormat = "Page {0} of {1}";

        private const string firstText = "First";
        private const string previousText = "Previous";
        private const string nextText = "Next";
        private const string lastText = "Last";

        private const string PageNumberText = "PageNumber";

        /// <summary>
        /// Zero-based index of the shown page; int.MinValue marks it as never set, and the same
        /// holds for TotalCount and PageSize below.
        /// </summary>
        public int CurrentPageIndex
        {
            get
            {
                if (ViewState["PaginationUserControl_CurrentPageIndex"] == null)
                {
                    return int.MinValue;
                }
                return (int)ViewState["PaginationUserControl_CurrentPageIndex"];
            }
            set
            {
                ViewState["PaginationUserControl_CurrentPageIndex"] = value;
            }
        }

        public int TotalCount
        {
            get
            {
                if (ViewState["PaginationUserControl_TotalCount"] == null)
                {
                    return int.MinValue;
                }
                return (int)ViewState["PaginationUserControl_TotalCount"];
            }
            set
            {
                ViewState["PaginationUserControl_TotalCount"] = value;
            }
        }

        public int PageSize
        {
            get
            {
                if (ViewState["PaginationUserControl_PageSize"] == null)
                {
                    return int.MinValue;
                }
                return (int)ViewState["PaginationUserControl_PageSize"];
            }
            set
            {
                ViewState["PaginationUserControl_PageSize"] = value;
            }
        }

        /// <summary>
        /// Number of page links listed at a time; it reads as 5 until set.
        /// </summary>
        public int MaxPagesPerFrame
        {
            get
            {
                if (ViewState["PaginationUserControl_MaxPagesPerFrame"] == null)
                {
                    return 5;
                }
                return (int)ViewState["PaginationUserControl_MaxPagesPerFrame"];
            }
            set
            {
                ViewState["PaginationUserControl_MaxPagesPerFrame"] = value;
            }
        }

        public event PagingEventHandler PaginationButtonClick;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Zero pages per frame would divide by zero in PopulatePager, so a stored zero is
            // replaced by the default.
            if (MaxPagesPerFrame == 0)
            {
                MaxPagesPerFrame = 5;
            }
        }

        public void BindPager()
        {
            PopulatePager(PageSize, TotalCount, CurrentPageIndex, MaxPagesPerFrame);
        }

        private void PopulatePager(int pageSize, int totalCount, int currentPageIndex, int maxPagesPerFrame)
        {
            // Page count rounds up: 23 items at 10 per page give 2 full pages plus a remainder of
            // 3, so 3 pages.
            int totalPages = totalCount / pageSize;
            totalPages = (totalCount % pageSize) > 0 ? totalPages + 1 : totalPages;

            // An index past the end, including any index when there are no items, falls back to
            // the first page and is written back to ViewState.
            if (currentPageIndex >= totalPages)
            {
                CurrentPageIndex = currentPageIndex = 0;
            }

            // First
            lnkFirst.Enabled = currentPageIndex > 0;
            lnkFirst.CommandArgument = 0.ToString();
            UpdateStyleClass(liFirst, lnkFirst.Enabled);

            // Previous
            lnkPrevious.Enabled = (currentPageIndex - 1) >= 0;
            // Previous, like First, is enabled only off the first page; its argument is -1 on page
            // 0, where the link is disabled.
            lnkPrevious.CommandArgument = (currentPageIndex - 1).ToString();
            UpdateStyleClass(liPrevious, lnkPrevious.Enabled);

            // Next
            lnkNext.Enabled = (currentPageIndex + 1) < totalPages;
            lnkNext.CommandArgument = (currentPageIndex + 1).ToString();
            UpdateStyleClass(liNext, lnkNext.Enabled);

            // Last
            lnkLast.Enabled = (currentPageIndex + 1) < totalPages;
            // Last points at totalPages - 1 and shares Next's condition, so both are disabled on
            // the final page.
            lnkLast.CommandArgument = (totalPages - 1).ToString();
            UpdateStyleClass(liLast, lnkLast.Enabled);

            // Shown one-based; with no items this reads Page 1 of 0 and every navigation link is
            // disabled.
            lblPageStatus.Text = string.Format(pageTextLabelFormat, currentPageIndex + 1, totalPages);
            var pageItems = new List<ListItem>();
            // Pages are grouped into frames of maxPagesPerFrame and only the frame holding the
            // current page is listed. With 12 pages, 5 per frame and index 7, there are 3 frames;
            // frame 2 spans indexes 5 to 9 and yields links 6 to 10, while frame 3 would stop at
            // index 11.
            int totalFrames = totalPages / maxPagesPerFrame;
            totalFrames = (totalPages % maxPagesPerFrame) > 0 ? totalFrames + 1 : totalFrames;
            for (int i = 1; i <= totalFrames; i++)
            {
                if (currentPageIndex >= (i - 1) * maxPagesPerFrame && currentPageIndex < i * maxPagesPerFrame)
                {
                    for (int j = (i - 1) * maxPagesPerFrame; j < i * maxPagesPerFrame && j < totalPages; j++)
                    {
                        // Text is the one-based number, value the zero-based index, and the
                        // current page's item is created disabled.
                        pageItems.Add(new ListItem((j + 1).ToString(), j.ToString(), j != currentPageIndex));
                    }
                    break;
                }
            }

            rptrPagination.DataSource = pageItems;
            rptrPagination.DataBind();
        }

        private void UpdateStyleClass(HtmlGenericControl control, bool isEnabled)
        {
            // The class is cleared first so every bind starts again from page-item rather than
            // building on an earlier value.
            control.Attributes.Remove("class");
            control.Attributes.Add("class", "page-item");
            if (!isEnabled)
            {
                control.Attributes.Add("class", "disabled");
            }
        }

        protected void rptrPagination_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            int oldPageIndex = CurrentPageIndex;
            // The argument must parse as an integer page index; a non-numeric value throws here,
            // as nothing catches it.
            int newPageIndex = int.Parse(e.CommandArgument.ToString());
            PagingEventArgs args = new PagingEventArgs(oldPageIndex, newPageIndex, e.CommandName);
            // With no subscriber the click does nothing.
            if (PaginationButtonClick != null)
            {
                PaginationButtonClick.Invoke(source, args);
            }
        }

        protected void lnkPageNavigation_Command(object sender, CommandEventArgs e)
        {
            int oldPageIndex = CurrentPageIndex;
            // The navigation links' arguments were set in PopulatePager: 0, current - 1, current +
            // 1 and the last index.
            int newPageIndex = int.Parse(e.CommandArgument.ToString());
            PagingEventArgs args = new PagingEventArgs(oldPageIndex, newPageIndex, e.CommandName);
            if (PaginationButtonClick != null)
            {
                PaginationButtonClick.Invoke(sender, args);
            }
        }
    }

    /// <summary>
    /// Carries one pager click: the index before it, the requested index and the command name of
    /// the clicked button, fixed at construction.
    /// </summary>
    public class PagingEventArgs
    {
        public PagingEventArgs(int oldPageIndex, int newPageIndex, string pagingButtonName)
        {
            OldPageIndex = oldPageIndex;
            NewPageIndex = newPageIndex;
            PagingButtonName = pagingButtonName;
        }

        public int OldPageIndex { get; private set; }

        public int NewPageIndex { get; private set; }

        public string PagingButtonName { get; private set; }
    }
}
