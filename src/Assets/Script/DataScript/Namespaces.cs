namespace Wg4 { }
namespace WG { }
