// Stand-in for Spire.Pdf (a commercial PDF library that no registry here serves): the namespaces
// that comet's files name in using directives without using a type from them.
namespace Spire.Pdf.Graphics { }
namespace Spire.Pdf.Fields { }
namespace Spire.Pdf.General { }
namespace Spire.Pdf.Annotations { }
namespace Spire.Pdf.Actions { }
namespace Spire.Pdf.Widget { }
namespace Spire.Pdf.Exporting.XPS.Schema { }
