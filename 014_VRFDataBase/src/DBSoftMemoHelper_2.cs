using VRFCommon;
using VRFModel;

namespace VRFDataBase
{
}
