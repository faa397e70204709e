using System.Collections.Generic;
using Syrinex.Gui.Wizard.Resources;

namespace Syrinex.Gui.Wizard
{
    /// <summary>
    /// Keeps the wizard's pages by name and the ordered steps through them, and moves between the
    /// steps, showing each page through the page provider.
    /// </summary>
    public class UIController
    {
        private readonly Dictionary<string, IPage> _pages = new Dictionary<string, IPage>();
        private readonly List<string> _steps = new List<string>();
        private readonly IPageProvider _pageProvider;
        private readonly INavigationProvider _navigation;
        private int _current = -1;
        private int _direction = 1;

        public UIController(IPageProvider pageProvider, INavigationProvider navigationProvider)
        {
            _pageProvider = pageProvider;
            _navigation = navigationProvider;
        }

        public INavigationProvider Navigation
        {
            get { return _navigation; }
        }

        /// <summary>
        /// The control resource index file; the same as Resource.IndexFile.
        /// </summary>
        public string ResourceFile
        {
            get { return Resource.IndexFile; }
            set { Resource.IndexFile = value; }
        }

        /// <summary>
        /// The page of the current step, or null before the first move.
        /// </summary>
        public IPage CurrentPage
        {
            get { return _current < 0 ? null : _pages[_steps[_current]]; }
        }

        protected void AddPage(string name, IPage page)
        {
            _pages[name] = page;
        }

        protected void ClearPages()
        {
            _pages.Clear();
        }

        protected void AppendStep(string pageName)
        {
            _steps.Add(pageName);
        }

        protected void ClearSteps()
        {
            _steps.Clear();
            _current = -1;
        }

        /// <summary>
        /// Shows the next step; the first call shows the first step. The caller asks the current page's
        /// LeavePage first where leaving must be agreed (a page that validates in the background calls
        /// MoveNext itself once done).
        /// </summary>
        public void MoveNext()
        {
            Move(_current + 1, 1);
        }

        public void MoveBack()
        {
            Move(_current - 1, -1);
        }

        /// <summary>
        /// Moves to the step that shows the page of the given name.
        /// </summary>
        public void MoveTo(string name)
        {
            int index = _steps.IndexOf(name);
            Move(index, index < _current ? -1 : 1);
        }

        /// <summary>
        /// Called by a page while it loads: passes over it in the direction of the last move; going forward, the
        /// page is left first, so what it selected on its own is recorded.
        /// </summary>
        public void SkipPage()
        {
            if (_direction > 0 && !CurrentPage.LeavePage()) return;
            Show(_current + _direction);
        }

        private void Move(int index, int direction)
        {
            if (index < 0 || index >= _steps.Count) return;
            _direction = direction;
            Show(index);
        }

        private void Show(int index)
        {
            if (index < 0 || index >= _steps.Count) return;
            _current = index;
            IPage page = _pages[_steps[index]];
            _pageProvider.SectionTitle = page.PageTitle;
            _pageProvider.SetPage(page);
            page.LoadPage();
        }
    }
}
