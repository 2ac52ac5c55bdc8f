// Stand-in for CameraActiveX (the document camera's ActiveX control library, shipped with the
// device, not served by any registry). ToolControl names the namespace in a using directive and
// calls none of its members.
namespace CameraActiveX { }
