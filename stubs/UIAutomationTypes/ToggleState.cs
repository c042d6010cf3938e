// Stand-in for System.Windows.Automation.ToggleState of the framework's UIAutomationTypes
// assembly, which Mono does not ship; SiteStructureItem keeps its check state in it.
namespace System.Windows.Automation
{
    public enum ToggleState
    {
        Off = 0,
        On = 1,
        Indeterminate = 2
    }
}
