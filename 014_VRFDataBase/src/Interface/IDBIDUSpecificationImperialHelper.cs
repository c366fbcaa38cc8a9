/*
 * Exposes three imperial-unit IDU specification tables as read-only DataTable properties: VRF,
 * Umatch and RoofTop.
 */
using System.Data;

namespace VRFDataBase.Interface
{
    /// <summary>
    /// 英制业务管理
    /// </summary>
    public interface IDBIDUSpecificationImperialHelper
    {
        DataTable IDUSpecificationImperial_VRF { get; }

        DataTable IDUSpecificationImperial_Umatch { get; }

        DataTable IDUSpecificationImperial_RoofTop { get; }
    }
}
