/*
 * Links a left-side element to a right-side element, each addressed by an entity, relation and
 * attribute. Unlike Condition, it carries no sign or value, only the correspondence. The
 * constructor sets all six references together, and each can be replaced afterwards through its
 * setter. The fields hold references to the same objects the caller passed, so edits to those
 * objects show through a mapping.
 */
using System;

namespace MetaLanguage
{
    [Serializable]
    public class Mapping
    {
        private Entity _LeftsideEntity;
        private Relation _LeftsideRelation;
        private Attribute _LeftsideAttribute;

        private Entity _RightsideEntity;
        private Relation _RightsideRelation;
        private Attribute _RightsideAttribute;

        /// <summary>
        /// No argument is checked; a side given only as an entity leaves its relation and attribute
        /// null, and callers must allow for that.
        /// </summary>
        public Mapping(Entity pLeftsideEntity, Relation pLeftsideRelation, Attribute pLeftsideAttribute, Entity pRightsideEntity, Relation pRightsideRelation, Attribute pRightsideAttribute)
        {
            _LeftsideEntity = pLeftsideEntity;
            _LeftsideRelation = pLeftsideRelation;
            _LeftsideAttribute = pLeftsideAttribute;

            _RightsideEntity = pRightsideEntity;
            _RightsideRelation = pRightsideRelation;
            _RightsideAttribute = pRightsideAttribute;
        }

        public Entity LeftsideEntity
        {
            get { return _LeftsideEntity; }
            set { _LeftsideEntity = value; }
        }
        public Relation LeftsideRelation
        {
            get { return _LeftsideRelation; }
            set { _LeftsideRelation = value; }
        }
        public Attribute LeftsideAttribute
        {
            get { return _LeftsideAttribute; }
            set { _LeftsideAttribute = value; }
        }

        public Entity RightsideEntity
        {
            get { return _RightsideEntity; }
            set { _RightsideEntity = value; }
        }
        public Relation RightsideRelation
        {
            get { return _RightsideRelation; }
            set { _RightsideRelation = value; }
        }
        public Attribute RightsideAttribute
        {
            get { return _RightsideAttribute; }
            set { _RightsideAttribute = value; }
        }
    }
}
