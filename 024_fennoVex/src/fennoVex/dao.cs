/*
 * Plain model types for an air-conditioning system, nested inside dao. Outdoor and Indoor each
 * hold a name and a model and render them as "name-model". AircondUnit groups one primary outdoor
 * unit with a list of indoor units. Outdoor also carries a dictionary of power-setting options.
 * The types only hold references and do no lookups of their own.
 */
using System;
using System.Collections.Generic;

namespace fennoVex
{
    public class dao
    {
        public dao()
        { }
        //模型类
        /**
        * 外机类
        */
        public class Outdoor
        {
            private String name;//名称
            private String model;//型号
            /// <summary>
            /// Starts empty in the constructor, so getPowerDict returns a usable dictionary even
            /// before any setter call.
            /// </summary>
            private Dictionary<String,String> powerDict;//电源设置备选项键值对

            public Outdoor(String name, String model)
            {
                this.name = name;
                this.model = model;
                this.powerDict = new Dictionary<string, string>();
            }

            /// <summary>
            /// Joins the two fields with a hyphen: name "A" and model "B" give "A-B".
            /// </summary>
            public String getDescription()
            {
                return name + "-" + model;
            }

            public String getName()
            {
                return this.name;
            }

            public String getModel()
            {
                return this.model;
            }

            public void setPowerDict(Dictionary<String,String> powerDict)
            {
                // Stores the caller's dictionary reference, so later changes made through either
                // reference are seen by both.
                this.powerDict = powerDict;
            }

            public Dictionary<String,String> getPowerDict()
            {
                return this.powerDict;
            }
        }

        /**
        * 内机类
        */
        public class Indoor
        {
            private String name;//名称
            private String model;//型号

            public Indoor(String name, String model)
            {
                this.name = name;
                this.model = model;
            }

            public String getDescription()
            {
                return name + "-" + model;
            }

            public String getName()
            {
                return this.name;
            }

            public String getModel()
            {
                return this.model;
            }

            public void setName(String name)
            {
                this.name = name;
            }

            public void setModel(String model)
            {
                this.model = model;
            }
        }

        /**
        * 空调机组类
        */
        public class AircondUnit
        {
            private Outdoor outdoor;//外机名称-型号
            private List<Indoor> indoorList;//内机名称列表
            /// <summary>
            /// Set only by the list constructor; the single-outdoor constructor leaves it null.
            /// </summary>
            private List<Outdoor> outdoorList;//外机名称列表

            public AircondUnit(Outdoor outdoor, List<Indoor> indoorList)
            {
                this.outdoor = outdoor;
                this.indoorList = indoorList;
            }

            public AircondUnit(List<Outdoor> outdoorList, List<Indoor> indoorList)
            {
                this.outdoorList = outdoorList;
                this.indoorList = indoorList;
                // With an empty list the unit still gets a non-null outdoor, a placeholder named
                // "Unknown" with model "null", so getOutdoor and getDescription keep working.
                if (outdoorList.Count > 0)
                {
                    this.outdoor = outdoorList[0];
                }
                else
                {
                    this.outdoor = new Outdoor("Unknown", "null");
                }
            }

            public Outdoor getOutdoor()
            {
                return this.outdoor;
            }

            public List<Indoor> getIndoorList()
            {
                return this.indoorList;
            }
        }

    }
}
