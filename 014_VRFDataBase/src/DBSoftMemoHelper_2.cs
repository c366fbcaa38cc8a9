using VRFCommon;
using System.Data.SQLite;
using VRFModel;

namespace VRFDataBase
{
}
