/*
 * Carries one converter guid and, per branch index, its ordered indoor-unit guids.
 */
using System;
using System.Collections.Generic;

namespace VRFProject.Wring
{
    public class ModelTreeData
    {
        public Guid _guid;
        public Dictionary<int, List<Guid>> _iduData;
    }
}
