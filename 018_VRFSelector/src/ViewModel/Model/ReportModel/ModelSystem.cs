/*
 * Gathers the unit lists and capacity figures of one system for the report. The five lists are
 * public fields created empty with the object, so callers can add to them at once. The titles, the
 * kW totals and Ratio are strings that stay null until set.
 */
using System;
using System.Collections.Generic;

namespace VRFSelector.ViewModel.Model.ReportModel
{
    [Serializable]
    public class ModelSystem
    {
        public string OdusUnitTitle { get; set; }
        public string IdusUnitTitle { get; set; }
        public List<OduSystem> OduSystem = new List<OduSystem>();
        public List<IDUSystem> IDUSystem = new List<IDUSystem>();
        public List<NewWindSystem> NewWindSystem = new List<NewWindSystem>();
        public List<AHUKITSystem> AHUKITSystem = new List<AHUKITSystem>();
        public List<AHUKITModelSystem> AHUKITModelSystem = new List<AHUKITModelSystem>();
        public string d_ODUSkW { get; set; }
        public string d_allIDUSkW { get; set; }
        public string Ratio { get; set; }
    }
}
