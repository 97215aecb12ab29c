/*
 * Groups conditions under an id. Conditions starts as an empty List, which the builder casts back
 * to List to fill it.
 */
using System.Collections.Generic;
using Telvimex.DP.CalcPack.AdfConfiguration.Interfaces;

namespace Telvimex.DP.CalcPack.AdfConfiguration.Conditions
{
    public class ConditionGroup:IConditionGroup
    {
        public ConditionGroup(int id) 
        {
            Id = id;
            Conditions = new List<ICondition>();

        }
 
         public int Id { get; private set; }

         public IEnumerable<ICondition> Conditions { get; private set; }
     }
 }
