/*
 * Holds a named rule: the left-side entities and relations it refers to, a free text, and an
 * ordered list of conditions. The entity and relation lists are the caller's own list objects,
 * kept by reference, so AddLeftsideEntity and AddLeftsideRelation change them for the caller as
 * well. Conditions starts as a new empty list owned by the rule. Every list getter returns the
 * live list, not a copy.
 */
using System;
using System.Collections.Generic;

namespace MetaLanguage
{
    [Serializable]
    public class Rule
    {
        private List<Entity> _LeftsideEntities;
        private List<Relation> _LeftsideRelations;
        private List<Condition> _Conditions;
        private string _RuleName = "", _Text = "";

        /// <summary>
        /// pLeftsideEntities and pLeftsideRelations must not be null, or the later Add calls throw
        /// NullReferenceException.
        /// </summary>
        public Rule(string pName, List<Entity> pLeftsideEntities, List<Relation> pLeftsideRelations, string pText)
        {
            _RuleName = pName;
            _LeftsideEntities = pLeftsideEntities;
            _LeftsideRelations = pLeftsideRelations;
            _Text = pText;
            _Conditions = new List<Condition>();
        }

        public string Name
        {
            get { return _RuleName; }
            set { _RuleName = value; }
        }
       
        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }
        public List<Entity> LeftsideEntities
        {
            get { return _LeftsideEntities; }
        }
        public List<Relation> LeftsideRelations
        {
            get { return _LeftsideRelations; }
        }
        public List<Condition> Conditions
        {
            get { return _Conditions; }
        }

        public void AddCondition(Condition pCond)
        {
            _Conditions.Add(pCond);
        }
        /// <summary>
        /// Throws ArgumentOutOfRangeException when pIndex is below 0 or at least Count; later
        /// conditions each move down one index.
        /// </summary>
        public void DeleteCondition(int pIndex)
        {
            _Conditions.RemoveAt(pIndex);
        }
        public void DeleteAllConditions()
        {
            _Conditions.Clear();
        }
        public void AddLeftsideEntity(Entity pEntity)
        {
            _LeftsideEntities.Add(pEntity);
        }
        public void AddLeftsideRelation(Relation pRelation)
        {
            _LeftsideRelations.Add(pRelation);
        }
    }
}
