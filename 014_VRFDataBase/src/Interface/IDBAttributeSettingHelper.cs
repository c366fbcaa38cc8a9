/*
 * Declares access to attribute settings as a raw DataTable, a PreferenceParameters collection, and
 * parameter interface lists keyed by ParameterType, held in separate metric and imperial
 * dictionaries and also queryable with an IsMetric flag.
 */
namespace VRFDataBase.Interface
{
    using System;
    using System.Data;
    using System.Collections.Generic;

    using System.Collections.ObjectModel;

    using VRFModel.Enum;
    using VRFModel.Report;

    public interface IDBAttributeSettingHelper
    {
        DataTable AttibuteSeting { get; }

        ObservableCollection<PreferenceParameters> GetAttibuteList();

        List<ParameterInterfaceType> GetParameterInterfaces(ParameterType parameterType, Boolean IsMetric);

        Dictionary<ParameterType, List<ParameterInterfaceType>> ParameterInterface_Metric { get; }

        Dictionary<ParameterType, List<ParameterInterfaceType>> ParameterInterface_Imperial { get; }
    }
}
