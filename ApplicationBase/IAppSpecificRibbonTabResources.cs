/*
 * Supplies a component's Fluent ribbon tabs and the tab to select once loading finishes;
 * disposable.
 */
using System;
using Fluent;

namespace ApplicationBase
{
    public interface IAppSpecificRibbonTabResources : IDisposable
    {
        RibbonTabItem[] GetRibbonTabs();

        RibbonTabItem SelectedTabAfterLoading { get; }
    }
}
