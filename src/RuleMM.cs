/*
 * Holds one rule as two sides, each made of a list of entities and a list of relations, together
 * with a list of Mapping objects and a target model. The side lists are the ones passed to the
 * constructor, so the Add methods extend the caller's lists. The mapping list starts empty and
 * changes through AddMapping, DeleteMapping, DeleteAllMappings or the live Mappings list.
 */
namespace MetaLanguage
{
    using System;
    using System.Collections.Generic;

    [Serializable()]
    public class RuleMM
    {
        private List<Entity> _LeftsideEntities;
        private List<Relation> _LeftsideRelations;
        private List<Entity> _RightsideEntities;
        private List<Relation> _RightsideRelations;
        private List<Mapping> _Mappings;
        private Model _TargetModel;
        private string _RuleName = "";

        /// <summary>
        /// pTargetModel is exposed as TargetMetaModel; no argument is checked for null, so a null
        /// side list fails only when an Add method or its property is used.
        /// </summary>
        public RuleMM(string pName, List<Entity> pLeftsideEntities, List<Relation> pLeftsideRelations,
            List<Entity> pRightsideEntities, List<Relation> pRightsideRelations, Model pTargetModel)
        {
            _RuleName = pName;
            _LeftsideEntities = pLeftsideEntities;
            _LeftsideRelations = pLeftsideRelations;
            _RightsideEntities = pRightsideEntities;
            _RightsideRelations = pRightsideRelations;
            _Mappings = new List<Mapping>();
            _TargetModel = pTargetModel;
        }

        public string Name
        {
            get { return _RuleName; }
            set { _RuleName = value; }
        }

        public Model TargetMetaModel
        {
            get { return _TargetModel; }
        }

        public List<Entity> LeftsideEntities
        {
            get { return _LeftsideEntities; }
        }

        public List<Relation> LeftsideRelations
        {
            get { return _LeftsideRelations; }
        }

        public List<Entity> RightsideEntities
        {
            get { return _RightsideEntities; }
        }

        public List<Relation> RightsideRelations
        {
            get { return _RightsideRelations; }
        }

        public List<Mapping> Mappings
        {
            get { return _Mappings; }
        }

        public void AddMapping(Mapping pMap)
        { 
            _Mappings.Add(pMap);
        }

        /// <summary>
        /// Removes by position; an index outside 0 to Count-1 makes List.RemoveAt throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void DeleteMapping(int pIndex)
        {
            _Mappings.RemoveAt(pIndex);
        }

        public void DeleteAllMappings()
        {
            _Mappings.Clear();
        }

        /// <summary>
        /// Appends without a duplicate check, so the same entity can appear twice on a side.
        /// </summary>
        public void AddLeftsideEntity(Entity pEntity)
        {
            _LeftsideEntities.Add(pEntity);
        }

        public void AddLeftsideRelation(Relation pRelation)
        {
            _LeftsideRelations.Add(pRelation);
        }

        public void AddRightsideEntity(Entity pEntity)
        {
            _RightsideEntities.Add(pEntity);
        }

        public void AddRightsideRelation(Relation pRelation)
        {
            _RightsideRelations.Add(pRelation);
        }
    }
}
