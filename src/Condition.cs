/*
 * Describes one comparison inside a rule. The left operand is addressed by an entity, relation and
 * attribute, and Sign compares it either with a constant Value or with a right operand addressed
 * the same way. Which form is used depends on the constructor: the first leaves the right-side
 * fields null, the second leaves Value null. The public setters can still fill both forms at once,
 * and nothing here checks Sign or Logic.
 */
using System;

namespace MetaLanguage
{
    [Serializable]
    public class Condition
    {
        private Entity _LeftsideEntity;
        private Relation _LeftsideRelation;
        private Attribute _LeftsideAttribute;

        private Entity _RightsideEntity;
        private Relation _RightsideRelation;
        private Attribute _RightsideAttribute;

        private object _Value;
        private string _Sign;
        /// <summary>
        /// Both constructors overwrite this default with their pLogic argument, which may itself be
        /// null.
        /// </summary>
        private string _Logic = "";

        /// <summary>
        /// Constant form: the right-side entity, relation and attribute stay null, which is what
        /// sets this form apart from the second constructor.
        /// </summary>
        public Condition(Entity pLeftsideEntity, Relation pLeftsideRelation, Attribute pLeftsideAttribute,
            object pValue, string pSign, string pLogic)
        {
            _LeftsideEntity = pLeftsideEntity;
            _LeftsideRelation = pLeftsideRelation;
            _LeftsideAttribute = pLeftsideAttribute;
            _Value = pValue;
            _Sign = pSign;
            _Logic = pLogic;
        }
        /// <summary>
        /// Operand form: Value stays null, and the comparison is between two addressed attributes.
        /// </summary>
        public Condition(Entity pLeftsideEntity, Relation pLeftsideRelation, Attribute pLeftsideAttribute,
            Entity pRightsideEntity, Relation pRightsideRelation, Attribute pRightsideAttribute, string pSign, string pLogic)
        {
            _LeftsideEntity = pLeftsideEntity;
            _LeftsideRelation = pLeftsideRelation;
            _LeftsideAttribute = pLeftsideAttribute;
            _RightsideEntity = pRightsideEntity;
            _RightsideRelation = pRightsideRelation;
            _RightsideAttribute = pRightsideAttribute;
            _Sign = pSign;
            _Logic = pLogic;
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

        /// <summary>
        /// Kept as given, with no conversion against LeftsideAttribute.Type.
        /// </summary>
        public object Value
        {
            get { return _Value; }
            set { _Value = value; }
        }
        /// <summary>
        /// Free text with no validation; any string is accepted.
        /// </summary>
        public string Sign
        {
            get { return _Sign; }
            set { _Sign = value; }
        }
        public string Logic
        {
            get { return _Logic; }
            set { _Logic = value; }
        }
    }
}
