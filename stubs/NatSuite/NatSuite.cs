// Stand-in for NatSuite NatCorder: the app only imports its namespaces (NatSuite.Recorders, NatSuite.Examples)
// and uses nothing from them, so each namespace holds one empty marker type to exist.
namespace NatSuite.Recorders
{
    public static class RecordersNamespace { }
}

namespace NatSuite.Examples
{
    public static class ExamplesNamespace { }
}
