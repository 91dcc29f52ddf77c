/*
 * Holds one level of a two-level modelling hierarchy: a model whose MetaModel is null acts as a
 * metamodel whose entities and relations serve as prototypes, and an instance model named in its
 * constructor's dialog registers itself in its metamodel's InstanceModels. The editing methods
 * keep the two levels in step, so adding an inheritance relation copies members down to the child
 * and its instances, and deleting a type or relation first deletes its instances in the instance
 * models. CheckConstraints checks an instance model against its metamodel's uniqueness flags,
 * attribute constraints, instance limits and multiplicities. Two transformations match the
 * metamodel's rules against the instance model by a depth-first walk over relations, kept in the
 * shared Path and VisitedEntities fields: TransformationMT fills text templates and
 * TransformationMM builds a new model of another metamodel. Models are saved whole with
 * BinaryFormatter, and setting Modified to true also marks the metamodel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
namespace MetaLanguage
{
    [Serializable]
    public class Model
    {
        /// <summary>
        /// _MetaModel is null for a top-level model, and most checks and both transformations
        /// branch on that. GetModel, CheckConstraints and the uniqueness checks reach the sibling
        /// models through it, and _InstanceModels holds the models built over this one, each added
        /// by its own constructor.
        /// </summary>
        private Model _MetaModel;
        private List<Model> _InstanceModels;
        /// <summary>
        /// The entity, relation and rule lists are handed out live through the properties, so other
        /// code adds to and removes from them directly. They are created only when the
        /// constructor's dialog is confirmed.
        /// </summary>
        private List<Entity> _Entities;
        private List<Relation> _Relations;
        private List<Rule> _Rules;
        private List<RuleMM> _RulesMM;
        /// <summary>
        /// Only a change to true spreads upward to the metamodel; the save methods clear the field
        /// directly.
        /// </summary>
        private bool _Modified;
        /// <summary>
        /// The model TransformationMM is building; the MM generation and naming methods read it, so
        /// it is only meaningful during and after that call.
        /// </summary>
        private Model _NewModel;
        /// <summary>
        /// VisitedEntities and Path are the walk state shared by both transformations.
        /// VisitedEntities is cleared once per rule and never popped, so an entity expanded from
        /// one start relation is not expanded again from a later one within the same rule; Path is
        /// cleared for each start relation and holds the relations matched so far.
        /// </summary>
        private List<Entity> VisitedEntities = new List<Entity>();
        private List<Relation> Path = new List<Relation>();
        /// <summary>
        /// Collects the output of every matched rule during TransformationMT and is reset at its
        /// start.
        /// </summary>
        private string _Text = "";        
        private string _Name = "";
        private string _Description = "";
        private string _FileName = "";
        /// <summary>
        /// The naming dialog runs before anything else, and ModifyModel sets Modified, which
        /// already marks the metamodel. During construction this model is not yet among its
        /// siblings, so the dialog's duplicate check only sees the others. When the user cancels or
        /// picks a taken name, the model is not added to pMetaModel's InstanceModels, its lists
        /// stay null and Name stays empty; TransformationMM relies on that empty Name to detect the
        /// cancel.
        /// </summary>
        public Model(Model pMetaModel)
        {
            _MetaModel = pMetaModel;
            if (ModifyModel())
            {
                // With a null metamodel this is a top-level model that no list registers.
                if( pMetaModel != null)
                    MetaModel.InstanceModels.Add(this);
                _InstanceModels = new List<Model>();
                _Entities = new List<Entity>();
                _Relations = new List<Relation>();
                _Rules = new List<Rule>();
                _RulesMM = new List<RuleMM>();
                _FileName = "";
            }
        }
        #region Properties
        public string Name
        {
            get 
            {
                return _Name;
            }
            set 
            {
                _Name = value;
            }
        }
        public Model MetaModel 
        {
            get 
            {
                return _MetaModel;
            } 
        }
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                _Description = value;
            }
        }
        public string FileName
        {
            get
            {
                return _FileName;
            }
            set
            {
                _FileName = value;
            }
        }
        /// <summary>
        /// Returns the live list, not a copy; removing through it skips the cascades that
        /// DeleteEntity performs.
        /// </summary>
        public List<Entity> Entities
        {
            get
            {
                return _Entities;
            }
        }
        public List<Relation> Relations
        {
            get
            {
                return _Relations;
            }
        }
        /// <summary>
        /// Filled by the constructors of child models; a child's DeleteModel removes it again.
        /// </summary>
        public List<Model> InstanceModels
        {
            get
            {
                return _InstanceModels;
            }
        }
        public bool Modified
        {
            get
            {
                return _Modified;
            }
            set
            {
                _Modified = value;
                // A model is saved in its metamodel's file, so a change to it marks the metamodel.
                if (value && _MetaModel != null)
                    _MetaModel.Modified = true;
            }
        }
        #endregion
        /// <summary>
        /// Matching ignores case and surrounding spaces on both sides, so " pump " finds an entity
        /// named "Pump"; the first match in list order wins and null means none. A null pName
        /// throws at ToUpper.
        /// </summary>
        public Entity GetEntity(string pName)
        {
            foreach (Entity entity in _Entities)
            {
                if (entity.Name.ToUpper().Trim() == pName.ToUpper().Trim())
                    return entity;
            }
            return null;
        }
        /// <summary>
        /// Counts by reference to the exact prototype, so entities built from a subtype of
        /// pPrototype are not included. GetEntityName uses this count as the numeric suffix of
        /// generated names.
        /// </summary>
        public int GetEntityCountFromPrototype(Entity pPrototype)
        {
            int count = 0;
            foreach (Entity entity in _Entities)
            {
                if (entity.PrototypeEntity == pPrototype)
                    count++;
            }
            return count;
        }
        /// <summary>
        /// Same counting for relations; GetRelationName uses it as the suffix of generated relation
        /// names.
        /// </summary>
        public int GetRelationCountFromPrototype(Relation pPrototype)
        {
            int count = 0;
            foreach (Relation relation in _Relations)
            {
                if (relation.RelationPrototype == pPrototype)
                    count++;
            }
            return count;
        }
        /// <summary>
        /// Same first-match lookup as GetEntity, ignoring case and surrounding spaces, over
        /// relations.
        /// </summary>
        public Relation GetRelation(string pName)
        {
            foreach (Relation relation in _Relations)
            {
                if (relation.Name.ToUpper().Trim() == pName.ToUpper().Trim())
                    return relation;
            }
            return null;
        }
        /// <summary>
        /// Finds a relation between two entities, widening one step up the inheritance chain when
        /// no direct one exists. Order tried: the pair itself, then the source with the target's
        /// parent (recursing further up that side), then the source's parent with the target, then
        /// both parents. For example, with Car under Vehicle and no Car–Road relation, a
        /// Vehicle–Road relation is found by the third step. The result of the last step is
        /// returned even when it is null.
        /// </summary>
        public Relation GetRelation(Entity pSourceEntity, Entity pTargetEntity)
        {
            Relation relation = GetRel(pSourceEntity, pTargetEntity);
            if (relation != null)
                return relation;
            else
            {
                if (pTargetEntity.Parent != null)
                {
                    relation = GetRelation(pSourceEntity, pTargetEntity.Parent);
                    if (relation != null)
                        return relation;
                }

                if (pSourceEntity.Parent != null)
                {
                    relation = GetRelation(pSourceEntity.Parent, pTargetEntity);
                    if (relation != null)
                        return relation;
                }

                if (pSourceEntity.Parent != null && pTargetEntity.Parent != null)
                    relation = GetRelation(pSourceEntity.Parent, pTargetEntity.Parent);

                return relation;
            }
        }
        /// <summary>
        /// Bidirectional relations match with the two entities in either order; directed ones only
        /// from pSourceEntity to pTargetEntity. Comparison is by reference and the first match in
        /// _Relations wins.
        /// </summary>
        private Relation GetRel(Entity pSourceEntity, Entity pTargetEntity)
        {
            foreach (Relation relation in _Relations)
            {
                if (relation.Bidirectional)
                {
                    if ((relation.SourceEntity == pSourceEntity && relation.TargetEntity == pTargetEntity) || (relation.SourceEntity == pTargetEntity && relation.TargetEntity == pSourceEntity))
                        return relation;
                }
                else
                {
                    if (relation.SourceEntity == pSourceEntity && relation.TargetEntity == pTargetEntity)
                        return relation;
                }
            }
            return null;
        }
        /// <summary>
        /// Tells whether a relation prototype may join entities of the two given prototypes,
        /// accepting it when it is declared on an ancestor of either end. The climbing order is
        /// source parent, then target parent, then both parents, each call recursing further up.
        /// For example, a prototype declared from Vehicle to Road accepts Car to Road when Car's
        /// parent is Vehicle.
        /// </summary>
        public bool CheckRelation(Relation pRelationPrototype, Entity pSourceEntityPrototype, Entity pTargetEntityPrototype)
        {
            bool ok = false;

            // A direct match, or a reversed one for a bidirectional prototype, ends the search
            // before any climbing.
            if (pRelationPrototype.SourceEntity == pSourceEntityPrototype && pRelationPrototype.TargetEntity == pTargetEntityPrototype)
                return true;
            if (pRelationPrototype.Bidirectional && pRelationPrototype.SourceEntity == pTargetEntityPrototype && pRelationPrototype.TargetEntity == pSourceEntityPrototype)
                return true;

            if (pSourceEntityPrototype.Parent != null)
                ok = CheckRelation(pRelationPrototype, pSourceEntityPrototype.Parent, pTargetEntityPrototype);
            if (!ok && pTargetEntityPrototype.Parent != null)
                ok = CheckRelation(pRelationPrototype, pSourceEntityPrototype, pTargetEntityPrototype.Parent);
            if (!ok && pSourceEntityPrototype.Parent != null && pTargetEntityPrototype.Parent != null)
                ok = CheckRelation(pRelationPrototype, pSourceEntityPrototype.Parent, pTargetEntityPrototype.Parent);

            return ok;
        }
        /// <summary>
        /// Adds the relation; an inheritance relation also links child (source) to parent (target)
        /// and copies the parent's members down. Only members the parent holds at this moment are
        /// copied, and the pass over InstanceModels finds instances only when this model holds the
        /// prototypes.
        /// </summary>
        public void AddRelation(Relation pRelation)
        {
            _Relations.Add(pRelation);
            if (pRelation.Type == RelationType.Inheritance)
            {
                pRelation.SourceEntity.Parent = pRelation.TargetEntity;
                pRelation.TargetEntity.Children.Add(pRelation.SourceEntity);
                // The child gets the parent's own Attribute objects, flagged Inheritable, which
                // DeleteRelation later tests with Contains to tell inherited members from the
                // child's own.
                foreach (Attribute attribute in pRelation.TargetEntity.Attributes)
                {
                    attribute.Inheritable = true;
                    pRelation.SourceEntity.AddAttribute(attribute);
                    // Existing instances of the child receive a fresh Attribute built from the
                    // same name, type, mandatory flag, default and description, so each instance
                    // holds its own value object.
                    foreach (Model instanceModel in InstanceModels)
                    {
                        foreach (Entity instanceEntity in instanceModel.Entities)
                        {
                            if (instanceEntity.PrototypeEntity == pRelation.SourceEntity)
                                instanceEntity.AddAttribute(new Attribute(attribute.Name, attribute.Type, attribute.Mandatory, attribute.DefaultValue, attribute.Description));
                        }
                    }
                }
                // Constraints and operations are shared by reference and, unlike attributes, are
                // not pushed to existing instances; CheckConstraints reads constraints through an
                // instance's prototype instead.
                foreach (Constraint constraint in pRelation.TargetEntity.Constraints)
                {
                    constraint.Inheritable = true;
                    pRelation.SourceEntity.AddConstraint(constraint);
                }
                foreach (Operation operation in pRelation.TargetEntity.Operations)
                {
                    operation.Inheritable = true;
                    pRelation.SourceEntity.AddOperation(operation);
                }
            }
        }
        /// <summary>
        /// Removes a relation and what depends on it. First every instance of it in the instance
        /// models of the relation's own model goes; for an inheritance relation the child then
        /// loses the instance relations it held through the parent's other relations and the
        /// members it inherited; the common teardown runs last. Setting Modified at the end also
        /// marks the metamodel.
        /// </summary>
        public void DeleteRelation(Relation pRelation)
        {
            int i = 0;
            // The post-decrement in Remove(model.Relations[i--]) keeps the index on the slot that
            // just shifted down: removing at index 2 leaves i at 1, the loop raises it back to 2,
            // and the element that was at 3 is checked next.
            foreach (Model model in pRelation.Model.InstanceModels)
            {
                for (i = 0; i < model.Relations.Count; i++)
                {
                    if (model.Relations[i].RelationPrototype == pRelation)
                    {
                        model.Relations[i].Attributes.Clear();
                        model.Relations[i].Constraints.Clear();
                        // Each end entity is asked to drop the instance from its own relation
                        // lists before the model's list loses it.
                        model.Relations[i].SourceEntity.RemoveRelation(model.Relations[i]);
                        model.Relations[i].TargetEntity.RemoveRelation(model.Relations[i]);
                        model.Relations.Remove(model.Relations[i--]);
                    }
                }
            }

            // Instance relations that exist only because the child inherited a relation type from
            // the parent are removed here; inheritance relations of the parent are left alone.
            if (pRelation.Type == RelationType.Inheritance)
            {
                foreach (Relation relation in pRelation.TargetEntity.Relations)
                {
                    if (relation.Type != RelationType.Inheritance)
                    {
                        foreach (Model model in relation.Model.InstanceModels)
                        {
                            for (i = 0; i < model.Relations.Count; i++)
                            {
                                // Only instances of this parent relation whose source or target
                                // was built exactly from the child qualify; instances on the
                                // parent's own entities and on other subtypes stay.
                                if (model.Relations[i].RelationPrototype == relation && (model.Relations[i].SourceEntity.PrototypeEntity == pRelation.SourceEntity || model.Relations[i].TargetEntity.PrototypeEntity == pRelation.SourceEntity))
                                {
                                    model.Relations[i].Attributes.Clear();
                                    model.Relations[i].SourceEntity.RemoveRelation(model.Relations[i]);
                                    model.Relations[i].TargetEntity.RemoveRelation(model.Relations[i]);
                                    model.Relations.Remove(model.Relations[i--]);
                                }
                            }
                        }
                    }
                }

                pRelation.SourceEntity.Relations.Remove(pRelation);

                for (i = 0; i < pRelation.SourceEntity.Attributes.Count; i++)
                {
                    // Only members the parent also holds came through this inheritance. The
                    // child's own attributes stay, even when the child's own children have
                    // flagged them Inheritable.
                    if (pRelation.SourceEntity.Attributes[i].Inheritable && pRelation.TargetEntity.Attributes.Contains(pRelation.SourceEntity.Attributes[i]))
                    {
                        // Instances of the child lose their copy of the attribute by name, which
                        // matches the per-instance copies AddRelation made.
                        foreach (Model model in InstanceModels)
                        {
                            foreach (Entity entity in model.Entities)
                            {
                                if (entity.PrototypeEntity == pRelation.SourceEntity)
                                    entity.RemoveAttribute(pRelation.SourceEntity.Attributes[i].Name);
                            }
                        }
                        // The object is shared with the parent, so clearing Inheritable here also
                        // clears it on the parent's attribute.
                        pRelation.SourceEntity.Attributes[i].Inheritable = false;
                        pRelation.SourceEntity.Attributes.Remove(pRelation.SourceEntity.Attributes[i--]);
                    }
                }

                // Inherited constraints and operations are removed from the child only; instances
                // were never given copies of them, so no pass over the instance models is needed.
                for (i = 0; i < pRelation.SourceEntity.Constraints.Count; i++)
                {
                    if (pRelation.SourceEntity.Constraints[i].Inheritable && pRelation.TargetEntity.Constraints.Contains(pRelation.SourceEntity.Constraints[i]))
                    {
                        pRelation.SourceEntity.Constraints[i].Inheritable = false;
                        pRelation.SourceEntity.Constraints.Remove(pRelation.SourceEntity.Constraints[i--]);
                    }
                }

                for (i = 0; i < pRelation.SourceEntity.Operations.Count; i++)
                {
                    if (pRelation.SourceEntity.Operations[i].Inheritable && pRelation.TargetEntity.Operations.Contains(pRelation.SourceEntity.Operations[i]))
                    {
                        pRelation.SourceEntity.Operations[i].Inheritable = false;
                        pRelation.SourceEntity.Operations.Remove(pRelation.SourceEntity.Operations[i--]);
                    }
                }

                // The parent link is cut on both sides, undoing AddRelation's Parent and Children
                // changes.
                pRelation.SourceEntity.Parent = null;
                pRelation.TargetEntity.Children.Remove(pRelation.SourceEntity);
            }
            // Common teardown for every relation type. It is detached from both ends before it
            // leaves this model's list. An instance shares its type's constraint list, which stays.
            pRelation.Attributes.Clear();
            if (pRelation.RelationPrototype == null)
                pRelation.Constraints.Clear();
            pRelation.SourceEntity.RemoveRelation(pRelation);
            pRelation.TargetEntity.RemoveRelation(pRelation);
            _Relations.Remove(pRelation);
            Modified = true;
        }
        /// <summary>
        /// Deletes the first relation whose name matches, ignoring case and surrounding spaces,
        /// through GetRelation.
        /// </summary>
        public void DeleteRelation(string pName)
        {
            DeleteRelation(GetRelation(pName));
        }
        /// <summary>
        /// Deletes an entity together with its instances, its own constraints and operations, and
        /// its relations. A null entity is ignored, which also makes DeleteEntity(string) with an
        /// unknown name do nothing.
        /// </summary>
        public void DeleteEntity(Entity pEntity)
        {
            if (pEntity == null)
                return;
            // Each instance is deleted by its own model, over a copy of that model's list.
            foreach (Model model in pEntity.Model.InstanceModels)
            {
                foreach (Entity entity in model.Entities.ToArray())
                {
                    if (entity.PrototypeEntity == pEntity)
                        model.DeleteEntity(entity);
                }
            }
            int i = 0;
            // The index is never advanced. Each removal shrinks the list, so index 0 always holds
            // the next item and the loop ends when the list is empty. An instance shares its
            // type's constraint and operation lists, which stay.
            for (i = 0; pEntity.PrototypeEntity == null && i < pEntity.Constraints.Count; )
            {
                pEntity.RemoveConstraint(pEntity.Constraints[i]);
            }
            for (i = 0; pEntity.PrototypeEntity == null && i < pEntity.Operations.Count; )
            {
                pEntity.RemoveOperation(pEntity.Operations[i]);
            }
            for (i = 0; i < pEntity.IncomingRelations.Count; )
            {
                pEntity.IncomingRelations.Remove(pEntity.IncomingRelations[i]);
                DeleteRelation(pEntity.IncomingRelations[i]);
            }
            for (i = 0; i < pEntity.OutgoingRelations.Count; )
            {
                pEntity.OutgoingRelations.Remove(pEntity.OutgoingRelations[i]);
                DeleteRelation(pEntity.OutgoingRelations[i]);
            }
            // The entity leaves this model last, after every cascade has run; setting Modified
            // marks the metamodel as well.
            _Entities.Remove(pEntity);
            Modified = true;
        }
        /// <summary>
        /// Looks up by name ignoring case and surrounding spaces; an unknown name yields null,
        /// which DeleteEntity ignores.
        /// </summary>
        public void DeleteEntity(string pName)
        {
            DeleteEntity(GetEntity(pName));
        }
        /// <summary>
        /// Tests a proposed name before it is assigned; a match with pRelation itself does not
        /// count. UniquePerMetaModel scans every model under this model's metamodel, this one
        /// included; UniquePerModel scans only this model. Any other flag, or the metamodel flag
        /// with a null MetaModel, returns true.
        /// </summary>
        public bool CheckRelationUniqueness(string pRelationName, Unique pRelationUnique, Relation pRelation)
        {
            bool ok = true;
            Relation r;
            switch (pRelationUnique)
            {
                case Unique.UniquePerMetaModel:
                    if (MetaModel != null)
                    {
                        foreach (Model model in MetaModel.InstanceModels)
                        {
                            r = model.GetRelation(pRelationName);
                            // ok only ever moves from true to false, so the loop keeps scanning
                            // after a clash but the result is the same as stopping.
                            ok = ok && (r == null || r == pRelation);
                        }
                    }
                    break;
                case Unique.UniquePerModel:
                    r = GetRelation(pRelationName);
                    return (r == null || r == pRelation);
            }
            return ok;
        }
        /// <summary>
        /// Checks an existing object's current name. Both names are upper-cased and trimmed.
        /// </summary>
        public bool CheckRelationUniqueness(Relation pRelation)
        {
            // The scope comes from the relation's own flag, so each relation is checked against
            // what its type demands; CheckConstraints calls this for every relation of an instance
            // model. Every relation in scope is compared, not only the first with a matching name.
            switch (pRelation.UniqueFlag)
            {
                case Unique.UniquePerMetaModel:
                    if (MetaModel != null)
                    {
                        foreach (Model model in MetaModel.InstanceModels)
                        {
                            foreach (Relation relation in model.Relations)
                            {
                                if (relation.Name.ToUpper().Trim() == pRelation.Name.ToUpper().Trim() && relation != pRelation)
                                    return false;
                            }
                        }
                    }
                    break;
                case Unique.UniquePerModel:
                    foreach (Relation relation in _Relations)
                    {
                        if (relation.Name.ToUpper().Trim() == pRelation.Name.ToUpper().Trim() && relation != pRelation)
                            return false;
                    }
                    break;
            }
            return true;
        }
        /// <summary>
        /// Entity counterpart of the name-based relation check, with the same scopes, the same
        /// exclusion of pEntity itself and the same true result for other flags.
        /// </summary>
        public bool CheckEntityUniqueness(string pEntityName, Unique pEntityUnique, Entity pEntity)
        {
            bool ok = true;
            Entity e;
            switch (pEntityUnique)
            {
                case Unique.UniquePerMetaModel:
                    if (MetaModel != null)
                    {
                        foreach (Model model in MetaModel.InstanceModels)
                        {
                            e = model.GetEntity(pEntityName);
                            ok = ok && (e == null || e == pEntity);
                        }
                    }
                    break;
                case Unique.UniquePerModel:
                    e = GetEntity(pEntityName);
                    return (e == null || e == pEntity);
            }
            return ok;
        }
        /// <summary>
        /// Entity counterpart of the relation check above; CheckConstraints calls it for every
        /// entity of an instance model and reports which scope was broken.
        /// </summary>
        public bool CheckEntityUniqueness(Entity pEntity)
        {
            switch (pEntity.UniqueFlag)
            {
                case Unique.UniquePerMetaModel:
                    if (MetaModel != null)
                    {
                        foreach (Model model in MetaModel.InstanceModels)
                        {
                            foreach (Entity entity in model.Entities)
                            {
                                if (entity.Name.ToUpper().Trim() == pEntity.Name.ToUpper().Trim() && entity != pEntity)
                                    return false;
                            }
                        }
                    }
                    break;
                case Unique.UniquePerModel:
                    foreach (Entity entity in _Entities)
                    {
                        if (entity.Name.ToUpper().Trim() == pEntity.Name.ToUpper().Trim() && entity != pEntity)
                            return false;
                    }
                    break;
            }
            return true;
        }
        /// <summary>
        /// Tears down depth-first: child models are deleted before this model's own entities, so
        /// deleting a type here finds no instance models left to cascade into. Each child's
        /// DeleteModel removes the child from this InstanceModels, so counting down from the end
        /// keeps every index valid; with three children, indexes 2, 1 and 0 are deleted in turn.
        /// </summary>
        public void DeleteModel()
        {
            int i = InstanceModels.Count;
            while (i > 0)
            {
                InstanceModels[i - 1].DeleteModel();
                i--;
            }
            // Entities go from the last index down for the same reason, since DeleteEntity removes
            // each one from _Entities.
            i = _Entities.Count;
            while (i > 0)
            {
                DeleteEntity(_Entities[i - 1]);
                i--;
            }
            // A top-level model has no list to leave; otherwise the model removes itself from its
            // metamodel's list, and the Modified setter marks the metamodel.
            if (_MetaModel != null) _MetaModel.InstanceModels.Remove(this);
            Modified = true;
        }
        /// <summary>
        /// Finds a sibling: a model under the same metamodel whose name matches ignoring case and
        /// surrounding spaces. A top-level model has no siblings, so for it this always returns
        /// null and ModifyModel accepts any name.
        /// </summary>
        public Model GetModel(string pName)
        {
            if (_MetaModel != null)
            {
                foreach (Model model in _MetaModel.InstanceModels)
                {
                    if (model.Name.ToUpper().Trim() == pName.ToUpper().Trim())
                        return model;
                }
            }
            return null;
        }
        /// <summary>
        /// Shows the naming dialog prefilled with the current name and description and applies the
        /// result. OK with a free name, or the model's own current name, stores the trimmed name
        /// and the description as typed, sets Modified and returns true. OK with a name another
        /// sibling holds shows an error box and returns false, and Cancel returns false; both leave
        /// Name and Description as they were.
        /// </summary>
        public bool ModifyModel()
        {
            frmCreateModel modelInfo = new frmCreateModel(Name,Description);
            Model model;
            if (modelInfo.ShowDialog() == DialogResult.OK)
            {
                model = GetModel(modelInfo.ModelName.Trim());
                // model == this lets a rename keep the same name or change only its letter case.
                if (model == null || model == this)
                {
                    _Name = modelInfo.ModelName.Trim();
                    _Description = modelInfo.ModelDescription;
                    Modified = true;
                    return true;
                }
                else
                {
                    MessageBox.Show("Модель с таким именем уже существует. Введите другое имя", "Ошибка при создании модели", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            return false;
        }
        /// <summary>
        /// Writes the whole object graph reachable from this model with BinaryFormatter. That graph
        /// includes _MetaModel and _InstanceModels, so saving any model also writes its metamodel
        /// and siblings. A stored file name is reused only while the file still exists; otherwise
        /// the user is asked for one.
        /// </summary>
        public void SaveModel()
        {
            string fileName = _FileName.Trim();

            if (fileName != "" && File.Exists(fileName))
            {
                IFormatter formatter = new BinaryFormatter();
                // FileMode.Create truncates the existing file before writing, and FileShare.None
                // keeps other openers out while it is written.
                Stream stream = new FileStream(_FileName, FileMode.Create, FileAccess.Write, FileShare.None);
                formatter.Serialize(stream, this);
                stream.Close();
                _Modified = false;
            }
            else
            {
                SaveAsModel();
            }
        }
        /// <summary>
        /// Asks for a .mlg file, starting in the process's current directory. On OK the chosen path
        /// replaces FileName before writing, so later SaveModel calls write there without asking;
        /// on Cancel nothing changes and Modified stays set.
        /// </summary>
        public void SaveAsModel()
        {
            IFormatter formatter = new BinaryFormatter();
            SaveFileDialog saveModelDialog = new SaveFileDialog();
            saveModelDialog.Filter = "Файлы моделей (*.mlg)|*.mlg";
            saveModelDialog.InitialDirectory = Environment.CurrentDirectory;
            if (saveModelDialog.ShowDialog() == DialogResult.OK)
            {
                _FileName = saveModelDialog.FileName;//установить имя файла, указанное в диалоговом окне
                Stream stream = new FileStream(_FileName, FileMode.Create, FileAccess.Write, FileShare.None);
                formatter.Serialize(stream, this);
                stream.Close();
                _Modified = false;
            }
        }
        /// <summary>
        /// Checks an instance model against its metamodel and returns one message per problem; an
        /// empty list means none were found. Order: each entity's name uniqueness and its
        /// prototype's attribute constraints, then per-type instance limits, then each relation's
        /// name uniqueness and its prototype's constraints, then multiplicities per relation type.
        /// A metamodel gets an error box and an empty list. A constraint whose values fail to
        /// convert shows an error box and is skipped, so the list does not mention it.
        /// </summary>
        public List<string> CheckConstraints()
        {
            List<string> errorMessage = new List<string>();
            object value1, value2;
            object attributeValue, targetValue;
            string[] parts;
            if (_MetaModel != null)
            {
                // value1 and value2 get a starting value so the compiler sees them assigned before
                // the sign switch, which runs even when no type case matched.
                value1 = "";
                value2 = "";
                foreach (Entity entity in _Entities)
                {
                    if (!CheckEntityUniqueness(entity))
                    {
                        if (entity.UniqueFlag == Unique.UniquePerMetaModel)
                            errorMessage.Add("Нарушается ограничечение на уникальность имени сущности " + entity.Name + ". Сущность с таким именем уже существует в данной метамодели.");
                        else
                            if (entity.UniqueFlag == Unique.UniquePerModel)
                            {
                                errorMessage.Add("Нарушается ограничечение на уникальность имени сущности " + entity.Name + ". Сущность с таким именем уже существует в данной модели.");
                            }
                    }
                    // Constraints are read from the entity's prototype, so every instance shares
                    // its type's rules, including constraints the type inherited through
                    // AddRelation.
                    foreach (Constraint constraint in entity.PrototypeEntity.Constraints)
                    {
                        try
                        {

                            attributeValue = entity.GetAttributeValue(constraint.Attribute.Name);
                            // A constraint value of the form !Entity.Attribute names another
                            // entity of this model and one of its attributes: "!Tank.Volume"
                            // splits into Tank and Volume and compares against that entity's
                            // Volume. Any other value is a literal converted to the attribute's
                            // type. An empty value throws on its first character and ends in the
                            // catch.
                            string valueConstraint = constraint.Value.ToString();
                            switch (constraint.Attribute.Type)
                            {
                                case AttributeType.integer:
                                    if (attributeValue != null)
                                        value1 = Convert.ToInt32(attributeValue);
                                    else
                                        errorMessage.Add("Не задано значение атрибута " + constraint.Attribute.Name + " сущности " + entity.Name + ".");
                                    if (valueConstraint[0] == '!' && valueConstraint.Contains('.'))
                                    {
                                        parts = valueConstraint.Remove(0, 1).Split('.');
                                        value2 = Convert.ToInt32(GetEntity(parts[0]).GetAttributeValue(parts[1]));
                                    }
                                    else
                                        value2 = Convert.ToInt32(constraint.Value);
                                    break;
                                case AttributeType.logic:
                                    if (attributeValue != null)
                                        value1 = Convert.ToBoolean(attributeValue);
                                    else
                                        errorMessage.Add("Не задано значение атрибута " + constraint.Attribute.Name + " сущности " + entity.Name + ".");
                                    if (valueConstraint[0] == '!' && valueConstraint.Contains('.'))
                                    {
                                        parts = valueConstraint.Remove(0, 1).Split('.');
                                        value2 = Convert.ToBoolean(GetEntity(parts[0]).GetAttributeValue(parts[1]));
                                    }
                                    else
                                        value2 = Convert.ToBoolean(constraint.Value);
                                    break;
                                case AttributeType.real:
                                    if (attributeValue != null)
                                        value1 = Convert.ToDouble(attributeValue);
                                    else
                                        errorMessage.Add("Не задано значение атрибута " + constraint.Attribute.Name + " сущности " + entity.Name + ".");
                                    if (valueConstraint[0] == '!' && valueConstraint.Contains('.'))
                                    {
                                        parts = valueConstraint.Remove(0, 1).Split('.');
                                        value2 = Convert.ToDouble(GetEntity(parts[0]).GetAttributeValue(parts[1]));
                                    }
                                    else
                                        value2 = Convert.ToDouble(constraint.Value);
                                    break;
                                // String attributes take the value's text; the other side is the
                                // literal object or the referenced attribute value, without
                                // conversion.
                                case AttributeType.str:
                                    value1 = entity.GetAttributeValue(constraint.Attribute.Name).ToString();
                                    if (valueConstraint[0] == '!' && valueConstraint.Contains('.'))
                                    {
                                        parts = valueConstraint.Remove(0, 1).Split('.');
                                        value2 = GetEntity(parts[0]).GetAttributeValue(parts[1]);
                                    }
                                    else
                                        value2 = constraint.Value;
                                    break;
                            }
                            // = and != use object.Equals, so both sides must have the same boxed
                            // type to be equal: an integer 5 equals 5, but a string attribute
                            // against a literal that is not a string never does. The ordering
                            // signs compare as Int32 for integer attributes and as double for
                            // every other type, so a logic or str value that will not convert to a
                            // number ends in the catch. A sign outside these six adds no message.
                            switch (constraint.Sign)
                            {
                                case "=":
                                    if (!object.Equals(value1, value2))
                                        errorMessage.Add("Нарушение ограничения для сущности " + entity.Name + ". " + constraint.ErrorMessage);
                                    break;
                                case "!=":
                                    if (object.Equals(value1, value2))
                                        errorMessage.Add("Нарушение ограничения для сущности " + entity.Name + ". " + constraint.ErrorMessage);
                                    break;
                                case ">":
                                    if (constraint.Attribute.Type == AttributeType.integer)
                                    {
                                        if (!(Convert.ToInt32(value1) > Convert.ToInt32(value2)))
                                            errorMessage.Add("Нарушение ограничения для сущности " + entity.Name + ". " + constraint.ErrorMessage);
                                    }
                                    else
                                    {
                                        if (!(Convert.ToDouble(value1) > Convert.ToDouble(value2)))
                                            errorMessage.Add("Нарушение ограничения для сущности " + entity.Name + ". " + constraint.ErrorMessage);
                                    }
                                    break;
                                case ">=":
                                    if (constraint.Attribute.Type == AttributeType.integer)
                                    {
                                        if (!(Convert.ToInt32(value1) >= Convert.ToInt32(value2)))
                                            errorMessage.Add("Нарушение ограничения для сущности " + entity.Name + ". " + constraint.ErrorMessage);
                                    }
                                    else
                                    {
                                        if (!(Convert.ToDouble(value1) >= Convert.ToDouble(value2)))
                                            errorMessage.Add("Нарушение ограничения для сущности " + entity.Name + ". " + constraint.ErrorMessage);
                                    }
                                    break;
                                case "<":
                                    if (constraint.Attribute.Type == AttributeType.integer)
                                    {
                                        if (!(Convert.ToInt32(value1) < Convert.ToInt32(value2)))
                                            errorMessage.Add("Нарушение ограничения для сущности " + entity.Name + ". " + constraint.ErrorMessage);
                                    }
                                    else
                                    {
                                        if (!(Convert.ToDouble(value1) < Convert.ToDouble(value2)))
                                            errorMessage.Add("Нарушение ограничения для сущности " + entity.Name + ". " + constraint.ErrorMessage);
                                    }
                                    break;
                                case "<=":
                                    if (constraint.Attribute.Type == AttributeType.integer)
                                    {
                                        if (!(Convert.ToInt32(value1) <= Convert.ToInt32(value2)))
                                            errorMessage.Add("Нарушение ограничения для сущности " + entity.Name + ". " + constraint.ErrorMessage);
                                    }
                                    else
                                    {
                                        if (!(Convert.ToDouble(value1) <= Convert.ToDouble(value2)))
                                            errorMessage.Add("Нарушение ограничения для сущности " + entity.Name + ". " + constraint.ErrorMessage);
                                    }
                                    break;
                            }
                        }
                        catch
                        {
                            MessageBox.Show("Введно некорректное значение в ограничении", "Ошибка при проверке ограничений", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
                // Instance limits per type, where InstancesCount -1 means unlimited. Only entities
                // built directly from that type count, not those of its subtypes; with a limit of
                // 2 and three such entities, one message is added.
                foreach (Entity entity in _MetaModel.Entities)
                {
                    if (entity.InstancesCount != -1 && GetEntityCountFromPrototype(entity) > entity.InstancesCount)
                        errorMessage.Add("Количество экземпляров сущности " + entity.Name + " больше " + entity.InstancesCount.ToString() + ".");
                }

                // Two lists per relation type, in the index order of _MetaModel.Relations, collect
                // the distinct entities that appear as source and as target of relations of that
                // type in this model.
                List<Entity>[] relationsSourceList = new List<Entity>[_MetaModel.Relations.Count];
                List<Entity>[] relationsTargetList = new List<Entity>[_MetaModel.Relations.Count];

                for (int i = 0; i < _MetaModel.Relations.Count; i++)
                {
                    relationsSourceList[i] = new List<Entity>();
                    relationsTargetList[i] = new List<Entity>();
                }

                foreach (Relation relation in _Relations)
                {
                    if (!CheckRelationUniqueness(relation))
                    {
                        if (relation.UniqueFlag == Unique.UniquePerMetaModel)
                            errorMessage.Add("Нарушается ограничечение на уникальность имени отношения " + relation.Name + ". Отношение с таким именем уже существует в данной метамодели.");
                        else
                            if (relation.UniqueFlag == Unique.UniquePerModel)
                            {
                                errorMessage.Add("Нарушается ограничечение на уникальность имени отношения " + relation.Name + ". Отношение с таким именем уже существует в данной модели.");
                            }
                    }
                    // A relation constraint compares an attribute of the source entity with the
                    // target entity's attribute whose name is the constraint's Value: Attribute
                    // Weight with Value MaxLoad tests source.Weight against target.MaxLoad. String
                    // constraints instead compare the relation's own attribute with the literal
                    // Value.
                    foreach (Constraint constraint in relation.RelationPrototype.Constraints)
                    {
                        try
                        {
                            attributeValue = relation.SourceEntity.GetAttributeValue(constraint.Attribute.Name);
                            targetValue = relation.TargetEntity.GetAttributeValue(constraint.Value.ToString());

                            switch (constraint.Attribute.Type)
                            {
                                case AttributeType.integer:
                                    if (attributeValue != null && targetValue != null)
                                    {
                                        value1 = Convert.ToInt32(attributeValue);
                                        value2 = Convert.ToInt32(targetValue);
                                    }
                                    else
                                        errorMessage.Add("Не задано значение атрибута " + constraint.Attribute.Name + " сущности " + relation.SourceEntity.Name + ".");
                                    break;
                                case AttributeType.logic:
                                    if (attributeValue != null && targetValue != null)
                                    {
                                        value1 = Convert.ToBoolean(attributeValue);
                                        value2 = Convert.ToBoolean(targetValue);
                                    }
                                    else
                                        errorMessage.Add("Не задано значение атрибута " + constraint.Attribute.Name + " отношения " + relation.Name + ".");
                                    break;
                                case AttributeType.real:
                                    if (attributeValue != null && targetValue != null)
                                    {
                                        value1 = Convert.ToDouble(attributeValue);
                                        value2 = Convert.ToDouble(targetValue);
                                    }
                                    else
                                        errorMessage.Add("Не задано значение атрибута " + constraint.Attribute.Name + " отношения " + relation.Name + ".");
                                    break;
                                case AttributeType.str:
                                    value1 = relation.GetAttributeValue(constraint.Attribute.Name).ToString();
                                    value2 = constraint.Value.ToString();
                                    break;
                            }
                            // Here = and != convert both sides to the attribute's type first,
                            // unlike the entity check, so an integer stored as text still equals
                            // its number.
                            switch (constraint.Sign)
                            {
                                case "=":
                                    switch (constraint.Attribute.Type)
                                    {
                                        case AttributeType.integer:
                                            if (Convert.ToInt32(value1) != Convert.ToInt32(value2))
                                                errorMessage.Add("Нарушение ограничения для отношения " + relation.Name + " ." + constraint.ErrorMessage);
                                            break;
                                        case AttributeType.real:
                                            if (Convert.ToDouble(value1) != Convert.ToDouble(value2))
                                                errorMessage.Add("Нарушение ограничения для отношения " + relation.Name + " ." + constraint.ErrorMessage);
                                            break;
                                        case AttributeType.logic:
                                            if (Convert.ToBoolean(value1) != Convert.ToBoolean(value2))
                                                errorMessage.Add("Нарушение ограничения для отношения " + relation.Name + " ." + constraint.ErrorMessage);
                                            break;
                                        case AttributeType.str:
                                            if (value1.ToString() != value2.ToString())
                                                errorMessage.Add("Нарушение ограничения для отношения " + relation.Name + " ." + constraint.ErrorMessage);
                                            break;
                                    }
                                    break;
                                case "!=":
                                    switch (constraint.Attribute.Type)
                                    {
                                        case AttributeType.integer:
                                            if (Convert.ToInt32(value1) == Convert.ToInt32(value2))
                                                errorMessage.Add("Нарушение ограничения для отношения " + relation.Name + " ." + constraint.ErrorMessage);
                                            break;
                                        case AttributeType.real:
                                            if (Convert.ToDouble(value1) == Convert.ToDouble(value2))
                                                errorMessage.Add("Нарушение ограничения для отношения " + relation.Name + " ." + constraint.ErrorMessage);
                                            break;
                                        case AttributeType.logic:
                                            if (Convert.ToBoolean(value1) == Convert.ToBoolean(value2))
                                                errorMessage.Add("Нарушение ограничения для отношения " + relation.Name + " ." + constraint.ErrorMessage);
                                            break;
                                        case AttributeType.str:
                                            if (value1.ToString() == value2.ToString())
                                                errorMessage.Add("Нарушение ограничения для отношения " + relation.Name + " ." + constraint.ErrorMessage);
                                            break;
                                    }
                                    break;
                                case ">":
                                    if (constraint.Attribute.Type == AttributeType.integer)
                                    {
                                        if (!(Convert.ToInt32(value1) > Convert.ToInt32(value2)))
                                            errorMessage.Add("Нарушение ограничения для отношения " + relation.Name + " ." + constraint.ErrorMessage);
                                    }
                                    else
                                    {
                                        if (!(Convert.ToDouble(value1) > Convert.ToDouble(value2)))
                                            errorMessage.Add("Нарушение ограничения для отношения " + relation.Name + " ." + constraint.ErrorMessage);
                                    }
                                    break;
                                case ">=":
                                    if (constraint.Attribute.Type == AttributeType.integer)
                                    {
                                        if (!(Convert.ToInt32(value1) >= Convert.ToInt32(value2)))
                                            errorMessage.Add("Нарушение ограничения для отношения " + relation.Name + " ." + constraint.ErrorMessage);
                                    }
                                    else
                                    {
                                        if (!(Convert.ToDouble(value1) >= Convert.ToDouble(value2)))
                                            errorMessage.Add("Нарушение ограничения для отношения " + relation.Name + " ." + constraint.ErrorMessage);
                                    }
                                    break;
                                case "<":
                                    if (constraint.Attribute.Type == AttributeType.integer)
                                    {
                                        if (!(Convert.ToInt32(value1) < Convert.ToInt32(value2)))
                                            errorMessage.Add("Нарушение ограничения для отношения " + relation.Name + " ." + constraint.ErrorMessage);
                                    }
                                    else
                                    {
                                        if (!(Convert.ToDouble(value1) < Convert.ToDouble(value2)))
                                            errorMessage.Add("Нарушение ограничения для отношения " + relation.Name + " ." + constraint.ErrorMessage);
                                    }
                                    break;
                                case "<=":
                                    if (constraint.Attribute.Type == AttributeType.integer)
                                    {
                                        if (!(Convert.ToInt32(value1) <= Convert.ToInt32(value2)))
                                            errorMessage.Add("Нарушение ограничения для отношения " + relation.Name + " ." + constraint.ErrorMessage);
                                    }
                                    else
                                    {
                                        if (!(Convert.ToDouble(value1) <= Convert.ToDouble(value2)))
                                            errorMessage.Add("Нарушение ограничения для отношения " + relation.Name + " ." + constraint.ErrorMessage);
                                    }
                                    break;
                            }
                        }
                        catch
                        {
                            MessageBox.Show("Введно некорректное значение в ограничении", "Ошибка при проверке ограничений", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }

                    // Each relation records its ends under its type's slot; Contains keeps each
                    // entity once, so one entity with three relations of a type counts once.
                    if (!relationsSourceList[_MetaModel.Relations.IndexOf(relation.RelationPrototype)].Contains(relation.SourceEntity))
                        relationsSourceList[_MetaModel.Relations.IndexOf(relation.RelationPrototype)].Add(relation.SourceEntity);
                    if (!relationsTargetList[_MetaModel.Relations.IndexOf(relation.RelationPrototype)].Contains(relation.TargetEntity))
                        relationsTargetList[_MetaModel.Relations.IndexOf(relation.RelationPrototype)].Add(relation.TargetEntity);
                }

                Relation relationPrototype;
                // Multiplicity is the number of distinct entities on each end of a relation type
                // in this model, checked against the type's limits with -1 meaning no limit;
                // inheritance types are skipped. The maximum is tested first and the minimum only
                // when the maximum holds. Example: SourceMultiplicityMax 2 with relations A->X,
                // A->Y, B->X and C->Z gives sources A, B and C, so 3 > 2 adds one message.
                for (int i = 0; i < _MetaModel.Relations.Count; i++)
                {
                    relationPrototype = _MetaModel.Relations[i];
                    if (relationPrototype.Type == RelationType.Inheritance)
                        continue;
                    if (relationPrototype.SourceMultiplicityMax != -1 && relationsSourceList[i].Count > relationPrototype.SourceMultiplicityMax)
                        errorMessage.Add("Нарушение кратности отношения " + relationPrototype.Name + ". Кратность данного типа отношения для сущностей типа " + relationPrototype.SourceEntity.Name + " не может быть больше " + relationPrototype.SourceMultiplicityMax.ToString() + ".");
                    else if (relationPrototype.SourceMultiplicityMin != -1 && relationsSourceList[i].Count < relationPrototype.SourceMultiplicityMin)
                        errorMessage.Add("Нарушение кратности отношения " + relationPrototype.Name + ". Кратность данного типа отношения для сущностей типа " + relationPrototype.SourceEntity.Name + " не может быть меньше " + relationPrototype.SourceMultiplicityMin.ToString() + ".");

                    if (relationPrototype.TargetMultiplicityMax != -1 && relationsTargetList[i].Count > relationPrototype.TargetMultiplicityMax)
                        errorMessage.Add("Нарушение кратности отношения " + relationPrototype.Name + ". Кратность данного типа отношения для сущностей типа " + relationPrototype.TargetEntity.Name + " не может быть больше " + relationPrototype.TargetMultiplicityMax.ToString() + ".");
                    else if (relationPrototype.TargetMultiplicityMin != -1 && relationsTargetList[i].Count < relationPrototype.TargetMultiplicityMin)
                        errorMessage.Add("Нарушение кратности отношения " + relationPrototype.Name + ". Кратность данного типа отношения для сущностей типа " + relationPrototype.TargetEntity.Name + " не может быть меньше " + relationPrototype.TargetMultiplicityMin.ToString() + ".");
                }
            }
            else
                MessageBox.Show("Ограничения могут быть проверены только для модели, но не для метамодели", "Ошибка при проверке ограничений", MessageBoxButtons.OK, MessageBoxIcon.Error);

            return errorMessage;
        }
        public List<Rule> Rules
        {
            get
            {
                return _Rules;
            }
        }
        public List<RuleMM> RulesMM
        {
            get
            {
                return _RulesMM;
            }
        }
        public void AddRule(Rule pRule)
        {
            _Rules.Add(pRule);
        }
        public void DeleteRule(Rule pRule)
        {
            _Rules.Remove(pRule);
        }
        /// <summary>
        /// Removes the first rule whose name matches ignoring case and surrounding spaces;
        /// returning right after Remove keeps the foreach from advancing over a list that just
        /// changed, which would throw. An unknown name does nothing.
        /// </summary>
        public void DeleteRule(string pName)
        {
            foreach (Rule rule in _Rules)
            {
                if (rule.Name.Trim().ToUpper() == pName.Trim().ToUpper())
                {
                    _Rules.Remove(rule);
                    return;
                }
            }
        }
        public void AddRuleMM(RuleMM pRule)
        {
            _RulesMM.Add(pRule);
        }
        public void DeleteRuleMM(RuleMM pRule)
        {
            _RulesMM.Remove(pRule);
        }
        /// <summary>
        /// Same removal by name as DeleteRule(string), over the RulesMM list.
        /// </summary>
        public void DeleteRuleMM(string pName)
        {
            foreach (RuleMM rule in _RulesMM)
            {
                if (rule.Name.Trim().ToUpper() == pName.Trim().ToUpper())
                {
                    _RulesMM.Remove(rule);
                    return;
                }
            }
        }
        #region Вспомогательные функции
        /// <summary>
        /// A shallow copy: a new list holding the same Entity objects, so later removals from
        /// either list leave the other unchanged.
        /// </summary>
        private List<Entity> CopyEntities(List<Entity> pEntities)
        {
            List<Entity> list = new List<Entity>();
            foreach (Entity entity in pEntities)
            {
                list.Add(entity);
            }
            return list;
        }
        /// <summary>
        /// Collects relations of this model whose prototype has the same name as
        /// pPrototypeRelation; names are compared exactly and case-sensitively, not by reference.
        /// </summary>
        private List<Relation> FindRelations(Relation pPrototypeRelation)
        {
            List<Relation> list = new List<Relation>();
            foreach (Relation relation in _Relations)
            {
                if (relation.RelationPrototype.Name == pPrototypeRelation.Name)
                    list.Add(relation);
            }
            return list;
        }
        /// <summary>
        /// Entities whose own prototype's name equals pPrototypeEntity's name; unlike the path
        /// walk, entities of subtypes are not included.
        /// </summary>
        private List<Entity> FindEntities(Entity pPrototypeEntity)
        {
            List<Entity> list = new List<Entity>();
            foreach (Entity entity in _Entities)
            {
                if (entity.PrototypeEntity.Name == pPrototypeEntity.Name)
                    list.Add(entity);
            }
            return list;
        }
        /// <summary>
        /// Compares by reference, so a rule's relation prototypes must be the same objects as the
        /// instances' RelationPrototype.
        /// </summary>
        private bool ContainsInRule(Rule pRule, Relation pRelation)
        {
            foreach (Relation relation in pRule.LeftsideRelations)
            {
                if (relation == pRelation)
                    return true;
            }
            return false;
        }
        #endregion
        #region Обработка построения пути
        /// <summary>
        /// Трансформация метамодели
        /// </summary>
        public string TransformationMT()
        {
            // Runs every text rule stored on the metamodel against this instance model and returns
            // the joined output; a metamodel itself returns an empty string. Rules with relations
            // walk from each instance of their first relation type, and rules without relations
            // apply to each entity built from their first entity type. Output follows rule order,
            // then start relation or entity order.
            _Text = "";
            if (_MetaModel != null)
            {
                List<Relation> relations;
                foreach (Rule rule in _MetaModel.Rules)
                {
                    VisitedEntities.Clear();
                    if (rule.LeftsideRelations.Count > 0)//если есть отношения
                    {
                        relations = FindRelations(rule.LeftsideRelations[0]);

                        foreach (Relation relation in relations)
                        {
                            // Each start relation begins a fresh path, and ProcessRelation appends
                            // text for every complete match it finds from there.
                            Path.Clear();
                            ProcessRelation(rule, relation);
                        }
                    }
                    else
                    {
                        // A rule without relations must name at least one entity type; only the
                        // first is used.
                        List<Entity> entities = FindEntities(rule.LeftsideEntities[0]);//если отношений нет - провести работу только с сущностями
                        foreach (Entity entity in entities)
                        {
                            _Text += GenerateRightside(entity, rule);
                        }
                    }
                }
            }
            return _Text;
        }
        /// <summary>
        /// Depth-first search for a connected set of relations holding exactly one relation of each
        /// of the rule's relation types. A relation whose type is already on the path is refused,
        /// so the path fills only with distinct types and reaching the rule's count means a full
        /// match. From each end of the new relation that belongs to the rule, by its type or its
        /// type's parent, and has not been expanded yet, the walk tries every other relation of a
        /// rule type touching that entity.
        /// </summary>
        private void ProcessRelation(Rule pRule, Relation pRelation)
        {
            // Types are compared by prototype name through GetRelationFromPrototype.
            if (GetRelationFromPrototype(Path, pRelation.RelationPrototype) != null)
                return;

            Path.Add(pRelation);

            // Example: for a rule with types Owns (Person->Car) and Parks (Car->Garage), starting
            // at p Owns c gives a path of one; expanding c finds c Parks g, the path reaches two,
            // text is generated, and that relation is popped again.
            if (Path.Count == pRule.LeftsideRelations.Count)
            {
                _Text += GenerateRightside(Path, pRule);
                // RemoveAt drops the relation just added, so the caller can try its next
                // candidate.
                Path.RemoveAt(Path.Count - 1);
            }
            else
            {
                // The VisitedEntities test keeps an entity from being expanded twice, which also
                // stops the walk from cycling back through expanded entities. The parent test
                // looks only one level up the type hierarchy.
                if (!VisitedEntities.Contains(pRelation.SourceEntity) && (pRule.LeftsideEntities.Contains(pRelation.SourceEntity.PrototypeEntity) || pRule.LeftsideEntities.Contains(pRelation.SourceEntity.PrototypeEntity.Parent)))
                {
                    VisitedEntities.Add(pRelation.SourceEntity);

                    foreach (Relation out_relation in pRelation.SourceEntity.OutgoingRelations)
                    {
                        if (out_relation != pRelation && ContainsInRule(pRule, out_relation.RelationPrototype))
                            ProcessRelation(pRule, out_relation);
                    }

                    foreach (Relation in_relation in pRelation.SourceEntity.IncomingRelations)
                    {
                        if (in_relation != pRelation && ContainsInRule(pRule, in_relation.RelationPrototype))
                            ProcessRelation(pRule, in_relation);
                    }
                }
                // The target end is expanded under the same test, so a path can grow in both
                // directions from the start relation.
                if (!VisitedEntities.Contains(pRelation.TargetEntity) && (pRule.LeftsideEntities.Contains(pRelation.TargetEntity.PrototypeEntity) || pRule.LeftsideEntities.Contains(pRelation.TargetEntity.PrototypeEntity.Parent)))
                {
                    VisitedEntities.Add(pRelation.TargetEntity);

                    foreach (Relation out_relation in pRelation.TargetEntity.OutgoingRelations)
                    {
                        if (out_relation != pRelation && ContainsInRule(pRule, out_relation.RelationPrototype))
                            ProcessRelation(pRule, out_relation);
                    }

                    foreach (Relation in_relation in pRelation.TargetEntity.IncomingRelations)
                    {
                        if (in_relation != pRelation && ContainsInRule(pRule, in_relation.RelationPrototype))
                            ProcessRelation(pRule, in_relation);
                    }
                }
                // The relation leaves the path on the way back, so a branch that did not complete
                // a path does not hold its prototype's place for the branches after it.
                Path.Remove(pRelation);
            }
        }
        #endregion
        #region Обработка подстановки значений в шаблон трансформации
        /// <summary>
        /// Produces the text for one complete match: it gathers the matched entities from the path,
        /// evaluates the rule's conditions against them and, if they hold, fills the rule's
        /// template. A failed condition set yields an empty string.
        /// </summary>
        private string GenerateRightside(List<Relation> pPath, Rule pRule)
        {
            string text = "";
            List<Entity> entities = new List<Entity>();
          
            // Each path entity whose type, or type's parent, is on the rule's left side is taken
            // once; conditions and placeholders then find entities in this list by type name.
            foreach (Relation relation in pPath)
            {
                if (!entities.Contains(relation.SourceEntity) && (pRule.LeftsideEntities.Contains(relation.SourceEntity.PrototypeEntity) || pRule.LeftsideEntities.Contains(relation.SourceEntity.PrototypeEntity.Parent)))
                    entities.Add(relation.SourceEntity);
                if (!entities.Contains(relation.TargetEntity) && (pRule.LeftsideEntities.Contains(relation.TargetEntity.PrototypeEntity) || pRule.LeftsideEntities.Contains(relation.TargetEntity.PrototypeEntity.Parent)))
                    entities.Add(relation.TargetEntity);
            }
            object value1 = null;
            object value2 = null;
            List<bool> conditionResults = new List<bool>();
            int startIndex = 0;
            int endIndex = 0;
            string placeholder = "";
            string[] parts;
            string resolved = "";

            foreach (Condition condition in pRule.Conditions)
            {
                // value2 is cleared so the fallback test below sees only this condition's right
                // side.
                value2 = null;
                if (condition.LeftsideEntity != null)
                {
                    // A condition side names an entity type or a relation type plus an attribute;
                    // the value comes from the matched entity or path relation of that type. The
                    // relation lookup reads the Path field, which is the same list as pPath when
                    // ProcessRelation calls this.
                    value1 = GetEntityFromPrototype(entities, condition.LeftsideEntity).GetAttribute(condition.LeftsideAttribute.Name).Value;
                }
                else if (condition.LeftsideRelation != null)
                {
                    value1 = GetRelationFromPrototype(Path, condition.LeftsideRelation).GetAttribute(condition.LeftsideAttribute.Name).Value;
                }


                if (condition.RightsideEntity != null)
                {
                    value2 = GetEntityFromPrototype(entities, condition.RightsideEntity).GetAttribute(condition.RightsideAttribute.Name).Value;
                }
                else if (condition.RightsideRelation != null)
                {
                    value2 = GetRelationFromPrototype(Path, condition.RightsideRelation).GetAttribute(condition.RightsideAttribute.Name).Value;
                }
                // Falls back to the literal only when the right side is not set or its value is
                // null.
                if (value2 == null)
                {
                    value2 = condition.Value;
                }
                // String conditions first expand placeholders inside the values. <<E.Name.Attr>>
                // reads attribute Attr of the entity of this model named Name, and any other first
                // part reads a relation by name instead: "<<E.Pump1.Flow>>" becomes Pump1's Flow
                // value. Replace swaps every copy of the same placeholder at once, and the loop
                // repeats while any << is left, so a value that itself holds a placeholder is
                // expanded too.
                if (condition.LeftsideAttribute.Type == AttributeType.str)
                {
                    resolved = value1.ToString();
                    while (resolved.Contains("<<"))
                    {
                        startIndex = resolved.IndexOf("<<");
                        endIndex = resolved.IndexOf(">>");
                        placeholder = resolved.Substring(startIndex + 2, endIndex - startIndex - 2);
                        parts = placeholder.Split('.');
                        if (parts[0] == "E")
                            resolved = resolved.Replace("<<" + placeholder + ">>", GetEntity(parts[1]).GetAttribute(parts[2]).Value.ToString());
                        else
                            resolved = resolved.Replace("<<" + placeholder + ">>", GetRelation(parts[1]).GetAttribute(parts[2]).Value.ToString());
                    }
                    value1 = resolved;

                    resolved = value2.ToString();
                    while (resolved.Contains("<<"))
                    {
                        startIndex = resolved.IndexOf("<<");
                        endIndex = resolved.IndexOf(">>");
                        placeholder = resolved.Substring(startIndex + 2, endIndex - startIndex - 2);
                        parts = placeholder.Split('.');
                        if (parts[0] == "E")
                            resolved = resolved.Replace("<<" + placeholder + ">>", GetEntity(parts[1]).GetAttribute(parts[2]).Value.ToString());
                        else
                            resolved = resolved.Replace("<<" + placeholder + ">>", GetRelation(parts[1]).GetAttribute(parts[2]).Value.ToString());
                    }
                    value2 = resolved;
                }
                // Results are stored in condition order; ordering signs use Int32 for integer
                // attributes and double otherwise, and conversion errors here are not caught in
                // this method.
                switch (condition.Sign)
                {
                    case "=":
                        switch (condition.LeftsideAttribute.Type)
                        {
                            case AttributeType.integer:
                                conditionResults.Add(Convert.ToInt32(value1) == Convert.ToInt32(value2));
                                break;
                            case AttributeType.real:
                                conditionResults.Add(Convert.ToDouble(value1) == Convert.ToDouble(value2));
                                break;
                            case AttributeType.logic:
                                conditionResults.Add(Convert.ToBoolean(value1) == Convert.ToBoolean(value2));
                                break;
                            case AttributeType.str:
                                conditionResults.Add(value1.ToString() == value2.ToString());
                                break;
                        }
                        break;
                    case "!=":
                        switch (condition.LeftsideAttribute.Type)
                        {
                            case AttributeType.integer:
                                conditionResults.Add(Convert.ToInt32(value1) != Convert.ToInt32(value2));
                                break;
                            case AttributeType.real:
                                conditionResults.Add(Convert.ToDouble(value1) != Convert.ToDouble(value2));
                                break;
                            case AttributeType.logic:
                                conditionResults.Add(Convert.ToBoolean(value1) != Convert.ToBoolean(value2));
                                break;
                            case AttributeType.str:
                                conditionResults.Add(value1.ToString() != value2.ToString());
                                break;
                        }
                        break;
                    case ">":
                        if (condition.LeftsideAttribute.Type == AttributeType.integer)
                        {
                            conditionResults.Add(Convert.ToInt32(value1) > Convert.ToInt32(value2));
                        }
                        else
                        {
                            conditionResults.Add(Convert.ToDouble(value1) > Convert.ToDouble(value2));
                        }
                        break;
                    case "<":
                        if (condition.LeftsideAttribute.Type == AttributeType.integer)
                        {
                            conditionResults.Add(Convert.ToInt32(value1) < Convert.ToInt32(value2));
                        }
                        else
                        {
                            conditionResults.Add(Convert.ToDouble(value1) < Convert.ToDouble(value2));
                        }
                        break;
                    case ">=":
                        if (condition.LeftsideAttribute.Type == AttributeType.integer)
                        {
                            conditionResults.Add(Convert.ToInt32(value1) >= Convert.ToInt32(value2));
                        }
                        else
                        {
                            conditionResults.Add(Convert.ToDouble(value1) >= Convert.ToDouble(value2));
                        }
                        break;
                    case "<=":
                        if (condition.LeftsideAttribute.Type == AttributeType.integer)
                        {
                            conditionResults.Add(Convert.ToInt32(value1) <= Convert.ToInt32(value2));
                        }
                        else
                        {
                            conditionResults.Add(Convert.ToDouble(value1) <= Convert.ToDouble(value2));
                        }
                        break;
                }
            }
            bool ok;
            // Conditions combine strictly left to right with no precedence, and the Logic of
            // condition i-1 joins result i; any value other than OR means AND. Example: results
            // true, false, true with logics AND then OR give (true AND false) OR true, which is
            // true. A rule without conditions always applies.
            if (pRule.Conditions.Count > 0)
            {
                ok = conditionResults[0];
                for (int i = 1; i < pRule.Conditions.Count; i++)
                {
                    if (pRule.Conditions[i - 1].Logic == "OR")
                        ok = ok || conditionResults[i];
                    else
                        ok = ok && conditionResults[i];
                }
            }
            else ok = true;

            if (ok)
            {
                // In the template the middle part of a placeholder is a type name of the
                // metamodel, not an entity name: <<E.Pump.Flow>> finds the matched entity whose
                // type is Pump and reads its Flow. The value read may hold placeholders of its
                // own, which are resolved by entity or relation name in this model.
                text = pRule.Text;
                while (text.Contains("<<"))
                {
                    startIndex = text.IndexOf("<<");
                    endIndex = text.IndexOf(">>");
                    placeholder = text.Substring(startIndex + 2, endIndex - startIndex - 2);
                    parts = placeholder.Split('.');
                    try
                    {
                        if (parts[0] == "E")
                        {
                            resolved = GetEntityFromPrototype(entities, _MetaModel.GetEntity(parts[1])).GetAttribute(parts[2]).Value.ToString();
                        }
                        else{
                            resolved = GetRelationFromPrototype(Path, _MetaModel.GetRelation(parts[1])).GetAttribute(parts[2]).Value.ToString();
                        }
                        while (resolved.Contains("<<"))
                        {
                            // The nested placeholder has its own variable, so placeholder still names
                            // the outer one that the text replaces below.
                            startIndex = resolved.IndexOf("<<");
                            endIndex = resolved.IndexOf(">>");
                            string nested = resolved.Substring(startIndex + 2, endIndex - startIndex - 2);
                            parts = nested.Split('.');
                            if (parts[0] == "E")
                                resolved = resolved.Replace("<<" + nested + ">>", GetEntity(parts[1]).GetAttribute(parts[2]).Value.ToString());
                            else
                                resolved = resolved.Replace("<<" + nested + ">>", GetRelation(parts[1]).GetAttribute(parts[2]).Value.ToString());
                        }
                    }
                    catch
                    {
                        // The loop stops after the error box, so the returned text keeps every
                        // placeholder from the failing one onward.
                        MessageBox.Show("Ошибка в правиле трансформации " + pRule.Name, "Ошибка при выполнении трансформации", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    }
                    text = text.Replace("<<" + placeholder + ">>", resolved);
                }
            }
            return text;
        }
        /// <summary>
        /// Single-entity form for rules without relations: conditions read both sides from
        /// pEntity's own attributes, the right side falling back to the literal only when no right
        /// attribute is set. Only E placeholders are accepted in the template and their middle part
        /// is ignored, so &lt;&lt;E.Anything.Flow&gt;&gt; reads pEntity's Flow.
        /// </summary>
        private string GenerateRightside(Entity pEntity, Rule pRule)
        {
            string text = "";
            object value1, value2;
            List<bool> conditionResults = new List<bool>();
            int startIndex = 0;
            int endIndex = 0;
            string placeholder = "";
            string[] parts;
            string resolved = "";
            foreach (Condition condition in pRule.Conditions)
            {
                value1 = pEntity.GetAttribute(condition.LeftsideAttribute.Name).Value;
                if (condition.RightsideAttribute != null)
                    value2 = pEntity.GetAttribute(condition.RightsideAttribute.Name).Value;
                else
                    value2 = condition.Value;

                if (condition.LeftsideAttribute.Type == AttributeType.str)
                {
                    resolved = value1.ToString();
                    while (resolved.Contains("<<"))
                    {
                        startIndex = resolved.IndexOf("<<");
                        endIndex = resolved.IndexOf(">>");
                        placeholder = resolved.Substring(startIndex + 2, endIndex - startIndex - 2);
                        parts = placeholder.Split('.');
                        if (parts[0] == "E")
                            resolved = resolved.Replace("<<" + placeholder + ">>", GetEntity(parts[1]).GetAttribute(parts[2]).Value.ToString());
                        else
                            resolved = resolved.Replace("<<" + placeholder + ">>", GetRelation(parts[1]).GetAttribute(parts[2]).Value.ToString());
                    }
                    value1 = resolved;

                    resolved = value2.ToString();
                    while (resolved.Contains("<<"))
                    {
                        startIndex = resolved.IndexOf("<<");
                        endIndex = resolved.IndexOf(">>");
                        placeholder = resolved.Substring(startIndex + 2, endIndex - startIndex - 2);
                        parts = placeholder.Split('.');
                        if (parts[0] == "E")
                            resolved = resolved.Replace("<<" + placeholder + ">>", GetEntity(parts[1]).GetAttribute(parts[2]).Value.ToString());
                        else
                            resolved = resolved.Replace("<<" + placeholder + ">>", GetRelation(parts[1]).GetAttribute(parts[2]).Value.ToString());
                    }
                    value2 = resolved;
                }
                switch (condition.Sign)
                {
                    case "=":
                        switch (condition.LeftsideAttribute.Type)
                        {
                            case AttributeType.integer:
                                conditionResults.Add(Convert.ToInt32(value1) == Convert.ToInt32(value2));
                                break;
                            case AttributeType.real:
                                conditionResults.Add(Convert.ToDouble(value1) == Convert.ToDouble(value2));
                                break;
                            case AttributeType.logic:
                                conditionResults.Add(Convert.ToBoolean(value1) == Convert.ToBoolean(value2));
                                break;
                            case AttributeType.str:
                                conditionResults.Add(value1.ToString() == value2.ToString());
                                break;
                        }
                        break;
                    case "!=":
                        switch (condition.LeftsideAttribute.Type)
                        {
                            case AttributeType.integer:
                                conditionResults.Add(Convert.ToInt32(value1) != Convert.ToInt32(value2));
                                break;
                            case AttributeType.real:
                                conditionResults.Add(Convert.ToDouble(value1) != Convert.ToDouble(value2));
                                break;
                            case AttributeType.logic:
                                conditionResults.Add(Convert.ToBoolean(value1) != Convert.ToBoolean(value2));
                                break;
                            case AttributeType.str:
                                conditionResults.Add(value1.ToString() != value2.ToString());
                                break;
                        }
                        break;
                    case ">":
                        if (condition.LeftsideAttribute.Type == AttributeType.integer)
                        {
                            conditionResults.Add(Convert.ToInt32(value1) > Convert.ToInt32(value2));
                        }
                        else
                        {
                            conditionResults.Add(Convert.ToDouble(value1) > Convert.ToDouble(value2));
                        }
                        break;
                    case "<":
                        if (condition.LeftsideAttribute.Type == AttributeType.integer)
                        {
                            conditionResults.Add(Convert.ToInt32(value1) < Convert.ToInt32(value2));
                        }
                        else
                        {
                            conditionResults.Add(Convert.ToDouble(value1) < Convert.ToDouble(value2));
                        }
                        break;
                    case ">=":
                        if (condition.LeftsideAttribute.Type == AttributeType.integer)
                        {
                            conditionResults.Add(Convert.ToInt32(value1) >= Convert.ToInt32(value2));
                        }
                        else
                        {
                            conditionResults.Add(Convert.ToDouble(value1) >= Convert.ToDouble(value2));
                        }
                        break;
                    case "<=":
                        if (condition.LeftsideAttribute.Type == AttributeType.integer)
                        {
                            conditionResults.Add(Convert.ToInt32(value1) <= Convert.ToInt32(value2));
                        }
                        else
                        {
                            conditionResults.Add(Convert.ToDouble(value1) <= Convert.ToDouble(value2));
                        }
                        break;
                }
            }
            bool ok;
            if (pRule.Conditions.Count > 0)
            {
                ok = conditionResults[0];
                for (int i = 1; i < pRule.Conditions.Count; i++)
                {
                    if (pRule.Conditions[i - 1].Logic == "OR")
                        ok = ok || conditionResults[i];
                    else
                        ok = ok && conditionResults[i];
                }
            }
            else ok = true;

            if (ok)
            {
                text = pRule.Text;
                while (text.Contains("<<"))
                {
                    startIndex = text.IndexOf("<<");
                    endIndex = text.IndexOf(">>");
                    placeholder = text.Substring(startIndex + 2, endIndex - startIndex - 2);
                    parts = placeholder.Split('.');
                    if (parts[0] == "E")
                    {
                        try
                        {
                            resolved = pEntity.GetAttribute(parts[2]).Value.ToString();
                            while (resolved.Contains("<<"))
                            {
                                // The nested placeholder has its own variable, so placeholder still names
                                // the outer one that the text replaces below.
                                startIndex = resolved.IndexOf("<<");
                                endIndex = resolved.IndexOf(">>");
                                string nested = resolved.Substring(startIndex + 2, endIndex - startIndex - 2);
                                parts = nested.Split('.');
                                if (parts[0] == "E")
                                    resolved = resolved.Replace("<<" + nested + ">>", GetEntity(parts[1]).GetAttribute(parts[2]).Value.ToString());
                                else
                                    resolved = resolved.Replace("<<" + nested + ">>", GetRelation(parts[1]).GetAttribute(parts[2]).Value.ToString());
                            }
                        }
                        catch
                        {
                            MessageBox.Show("Ошибка в правиле трансформации " + pRule.Name, "Ошибка при выполнении трансформации", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            break;
                        }
                        text = text.Replace("<<" + placeholder + ">>", resolved);
                    }
                    else
                    {
                        // A relation placeholder has no relation to read here, so it stops the
                        // substitution like any other placeholder that cannot be filled.
                        MessageBox.Show("Ошибка в правиле трансформации " + pRule.Name, "Ошибка при выполнении трансформации", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    }
                }
            }
            return text;
        }
        /// <summary>
        /// Finds the first entity whose type, or that type's parent, has pPrototype's name; null
        /// when none. Names are compared exactly, so this is case-sensitive, unlike GetEntity.
        /// </summary>
        private Entity GetEntityFromPrototype(List<Entity> pEntities, Entity pPrototype)
        {
            foreach (Entity entity in pEntities)
            {
                if (entity.PrototypeEntity.Name == pPrototype.Name || (entity.PrototypeEntity.Parent != null && entity.PrototypeEntity.Parent.Name == pPrototype.Name))
                    return entity;
            }
            return null;
        }
        /// <summary>
        /// First relation whose type name equals pPrototype's name, or null.
        /// </summary>
        private Relation GetRelationFromPrototype(List<Relation> pRelations, Relation pPrototype)
        {
            foreach (Relation relation in pRelations)
            {
                if (relation.RelationPrototype.Name == pPrototype.Name)
                    return relation;
            }
            return null;
        }
        #endregion
        #region Обработка построения пути
        /// <summary>
        /// Трансформация метамодели
        /// </summary>
        public Model TransformationMM(Model pTargetMetaModel)
        {
            // Builds a model of pTargetMetaModel from this model using the metamodel's RulesMM. It
            // returns null when there are no rules or when the user cancels naming the new model.
            // The constructor shows the naming dialog, so the new model is registered with the
            // target metamodel only when it is named.
            if (_MetaModel.RulesMM.Count == 0)
                return null;

            _NewModel = new Model(pTargetMetaModel);
            if (_NewModel.Name == "") return null;
            // Marking the new model modified also marks the target metamodel, which already lists
            // it.
            _NewModel.Modified = true;
            if (_MetaModel != null)
            {
                List<Relation> relations;
                foreach (RuleMM rule in _MetaModel.RulesMM)
                {
                    // Each rule runs in its own try block, so a failing rule shows an error box
                    // and the remaining rules still run.
                    VisitedEntities.Clear();
                    try
                    {
                        if (rule.LeftsideRelations.Count > 0)//если есть отношения
                        {
                            // Start relations are those of the rule's first relation type, found
                            // by type name.
                            relations = FindRelations(rule.LeftsideRelations[0]);

                            foreach (Relation relation in relations)
                            {
                                Path.Clear();
                                ProcessRelationMM(rule, relation);
                            }
                        }
                        else
                        {
                            // Only the first entity type of a rule without relations is used; each
                            // of its entities is built separately.
                            List<Entity> entities = FindEntities(rule.LeftsideEntities[0]);//если отношений нет - провести работу только с сущностями
                            foreach (Entity entity in entities)
                            {
                                GenerateRightsideMM(entity, rule);
                            }
                        }
                    }
                    catch
                    {
                        MessageBox.Show("Ошибка при выполнении правила трансформции " + rule.Name, "Ошибка трансформации модели", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            return _NewModel;
        }
        /// <summary>
        /// The same depth-first search as ProcessRelation, over the same Path and VisitedEntities
        /// state, but a complete match builds objects for _NewModel instead of returning text.
        /// </summary>
        private void ProcessRelationMM(RuleMM pRule, Relation pRelation)
        {
            if (GetRelationFromPrototype(Path, pRelation.RelationPrototype) != null)
                return;

            Path.Add(pRelation);

            if (Path.Count == pRule.LeftsideRelations.Count)
            {
                GenerateRightsideMM(Path, pRule);
                Path.RemoveAt(Path.Count - 1);
            }
            else
            {
                if (!VisitedEntities.Contains(pRelation.SourceEntity) && (pRule.LeftsideEntities.Contains(pRelation.SourceEntity.PrototypeEntity) || pRule.LeftsideEntities.Contains(pRelation.SourceEntity.PrototypeEntity.Parent)))
                {
                    VisitedEntities.Add(pRelation.SourceEntity);

                    foreach (Relation out_relation in pRelation.SourceEntity.OutgoingRelations)
                    {
                        if (out_relation != pRelation && ContainsInRuleMM(pRule, out_relation.RelationPrototype))
                            ProcessRelationMM(pRule, out_relation);
                    }

                    foreach (Relation in_relation in pRelation.SourceEntity.IncomingRelations)
                    {
                        if (in_relation != pRelation && ContainsInRuleMM(pRule, in_relation.RelationPrototype))
                            ProcessRelationMM(pRule, in_relation);
                    }
                }
                if (!VisitedEntities.Contains(pRelation.TargetEntity) && (pRule.LeftsideEntities.Contains(pRelation.TargetEntity.PrototypeEntity) || pRule.LeftsideEntities.Contains(pRelation.TargetEntity.PrototypeEntity.Parent)))
                {
                    VisitedEntities.Add(pRelation.TargetEntity);

                    foreach (Relation out_relation in pRelation.TargetEntity.OutgoingRelations)
                    {
                        if (out_relation != pRelation && ContainsInRuleMM(pRule, out_relation.RelationPrototype))
                            ProcessRelationMM(pRule, out_relation);
                    }

                    foreach (Relation in_relation in pRelation.TargetEntity.IncomingRelations)
                    {
                        if (in_relation != pRelation && ContainsInRuleMM(pRule, in_relation.RelationPrototype))
                            ProcessRelationMM(pRule, in_relation);
                    }
                }
                Path.Remove(pRelation);
            }
        }
        /// <summary>
        /// Reference comparison, as in ContainsInRule.
        /// </summary>
        private bool ContainsInRuleMM(RuleMM pRule, Relation pRelation)
        {
            foreach (Relation relation in pRule.LeftsideRelations)
            {
                if (relation == pRelation)
                    return true;
            }
            return false;
        }
        #endregion
        #region Обработка подстановки значений в шаблон трансформации
        /// <summary>
        /// Builds the right side of a model rule for one complete match: one entity per right-side
        /// entity type, then relations between them or between copies of the path's ends, then
        /// attribute values copied by the rule's mappings. newEntities and newRelations are local
        /// lists used to find what this match made when linking ends and applying mappings.
        /// </summary>
        private void GenerateRightsideMM(List<Relation> pPath, RuleMM pRule)
        {
            List<Entity> entities = new List<Entity>();

            foreach (Relation relation in pPath)
            {
                if (!entities.Contains(relation.SourceEntity) && (pRule.LeftsideEntities.Contains(relation.SourceEntity.PrototypeEntity) || pRule.LeftsideEntities.Contains(relation.SourceEntity.PrototypeEntity.Parent)))
                    entities.Add(relation.SourceEntity);
                if (!entities.Contains(relation.TargetEntity) && (pRule.LeftsideEntities.Contains(relation.TargetEntity.PrototypeEntity) || pRule.LeftsideEntities.Contains(relation.TargetEntity.PrototypeEntity.Parent)))
                    entities.Add(relation.TargetEntity);
            }
            List<Entity> newEntities = new List<Entity>();
            List<Relation> newRelations = new List<Relation>();
            string name = "";
            
            foreach (Entity prototype in pRule.RightsideEntities)
            {
                // Each new entity gets fresh Attribute objects copied from the type, so values set
                // by mappings leave the type's attributes unchanged.
                List<Attribute> list = new List<Attribute>();
                foreach (Attribute attribute in prototype.Attributes)
                {
                    list.Add(new Attribute(attribute.Name, attribute.Type, attribute.Mandatory, attribute.DefaultValue, attribute.Description));
                }
                name = GetEntityName(prototype, pRule, entities, pPath);//вычисляем уникальное имя для правой части
                
                // Position comes from an entity of this source model with the same name when one
                // exists, otherwise from the type, so an entity that keeps its name keeps its
                // position.
                Entity positionSource = GetEntity(name);
                if (positionSource == null)
                    positionSource = prototype;
                
                // An entity that an earlier path already made under this name is used again.
                Entity built = _NewModel.GetEntity(name);
                if (built == null)
                    newEntities.Add(new Entity(name, prototype.InstancesCount, list, new List<Operation>(), new List<Constraint>(), prototype.UniqueFlag, prototype.Description, _NewModel, prototype, prototype.PictureElementName, prototype.PictureFileName, positionSource.Position, prototype.TextFont, prototype.FillColor));
                else
                    newEntities.Add(built);
            }

            // A rule with neither right-side relations nor left-side entities splices the new
            // entity into the matched relation: A->B becomes A->N and N->B, both of the first
            // left-side relation's type and named source_target, such as A_N and N_B. The ends are
            // looked up in the new model by the path's end names, so earlier rules must have
            // copied them; a missing end skips that half.
            if (pRule.RightsideRelations.Count == 0 && pRule.LeftsideEntities.Count == 0)
            {
                Relation prototype = pRule.LeftsideRelations[0];
                Entity source = null;
                Entity target = null;
                List<Attribute> list = new List<Attribute>();
                foreach (Attribute attribute in prototype.Attributes)
                {
                    list.Add(new Attribute(attribute.Name, attribute.Type, attribute.Mandatory, attribute.DefaultValue, attribute.Description));
                }
                source = _NewModel.GetEntity(pPath[0].SourceEntity.Name);

                target = GetEntityFromPrototype(newEntities, pRule.RightsideEntities[0]);
                if (source != null && target != null)
                    newRelations.Add(new Relation(source.Name + "_" + target.Name, prototype, prototype.Type, source, target, prototype.SourceMultiplicityMin, prototype.SourceMultiplicityMax, prototype.TargetMultiplicityMin, prototype.TargetMultiplicityMax, list, new List<Constraint>(), prototype.UniqueFlag, prototype.PicterElementName, prototype.TextFont, prototype.SourceRole, prototype.TargetRole, prototype.Bidirectional, prototype.Description, _NewModel));

                source = target;
                target = _NewModel.GetEntity(pPath[0].TargetEntity.Name);
                if (source != null && target != null)
                    newRelations.Add(new Relation(source.Name + "_" + target.Name, prototype, prototype.Type, source, target, prototype.SourceMultiplicityMin, prototype.SourceMultiplicityMax, prototype.TargetMultiplicityMin, prototype.TargetMultiplicityMax, list, new List<Constraint>(), prototype.UniqueFlag, prototype.PicterElementName, prototype.TextFont, prototype.SourceRole, prototype.TargetRole, prototype.Bidirectional, prototype.Description, _NewModel));
            }

            // End selection per right-side relation type. Without left-side entity types and
            // without new entities, the relation copies the path's first relation between
            // same-named ends in the new model; with new entities it is spliced as above, the
            // first half named source_target and the second by GetRelationName. Otherwise the ends
            // are the new entities whose types match the relation type's own source and target
            // types. A relation with an end not found is not made.
            foreach (Relation prototype in pRule.RightsideRelations)
            {

                List<Attribute> list = new List<Attribute>();
                foreach (Attribute attribute in prototype.Attributes)
                {
                    list.Add(new Attribute(attribute.Name, attribute.Type, attribute.Mandatory, attribute.DefaultValue, attribute.Description));
                }
                Entity source = null;
                Entity target = null;

                if (pRule.LeftsideEntities.Count == 0)
                {
                    if (pRule.RightsideEntities.Count == 0)
                    {
                        source = _NewModel.GetEntity(pPath[0].SourceEntity.Name);
                        target = _NewModel.GetEntity(pPath[0].TargetEntity.Name);
                    }
                    else
                    {
                        source = _NewModel.GetEntity(pPath[0].SourceEntity.Name);
                        target = GetEntityFromPrototype(newEntities, pRule.RightsideEntities[0]);
                        if (source != null && target != null)
                            newRelations.Add(new Relation(source.Name + "_" + target.Name, prototype, prototype.Type, source, target, prototype.SourceMultiplicityMin, prototype.SourceMultiplicityMax, prototype.TargetMultiplicityMin, prototype.TargetMultiplicityMax, list, new List<Constraint>(), prototype.UniqueFlag, prototype.PicterElementName, prototype.TextFont, prototype.SourceRole, prototype.TargetRole, prototype.Bidirectional, prototype.Description, _NewModel));

                        source = target;
                        target = _NewModel.GetEntity(pPath[0].TargetEntity.Name);
                    }
                }
                else
                {
                    if (pRule.LeftsideRelations.Count == 0 && pRule.RightsideEntities.Count == 0)
                    {
                        if (entities[0].IncomingRelations.Count > 0)
                            source = entities[0].IncomingRelations[0].SourceEntity;
                        else
                            source = entities[0].OutgoingRelations[1].TargetEntity;

                        if (entities[0].OutgoingRelations.Count > 0)
                            target = entities[0].OutgoingRelations[0].TargetEntity;
                        else
                            target = entities[0].IncomingRelations[1].SourceEntity;
                    }
                    else
                    {
                        source = GetEntityFromPrototype(newEntities, prototype.SourceEntity);
                        target = GetEntityFromPrototype(newEntities, prototype.TargetEntity);
                    }
                }
                if (source != null && target != null)
                    newRelations.Add(new Relation(GetRelationName(prototype, pRule, entities, pPath), prototype, prototype.Type, source, target, prototype.SourceMultiplicityMin, prototype.SourceMultiplicityMax, prototype.TargetMultiplicityMin, prototype.TargetMultiplicityMax, list, new List<Constraint>(), prototype.UniqueFlag, prototype.PicterElementName, prototype.TextFont, prototype.SourceRole, prototype.TargetRole, prototype.Bidirectional, prototype.Description, _NewModel));
            }

            // Mappings copy values from the match into the new objects: the left side names the
            // new entity or relation and its attribute, the right side the matched entity or path
            // relation supplying the value. Lookups are by type name, so when a type occurs more
            // than once the first object of it is used.
            foreach (Mapping mapping in pRule.Mappings)
            {
                if (mapping.LeftsideEntity != null)
                {
                    if (mapping.RightsideEntity != null)
                        GetEntityFromPrototype(newEntities, mapping.LeftsideEntity).GetAttribute(mapping.LeftsideAttribute.Name).Value = GetEntityFromPrototype(entities, mapping.RightsideEntity).GetAttribute(mapping.RightsideAttribute.Name).Value;
                    else
                        GetEntityFromPrototype(newEntities, mapping.LeftsideEntity).GetAttribute(mapping.LeftsideAttribute.Name).Value = GetRelationFromPrototype(Path, mapping.RightsideRelation).GetAttribute(mapping.RightsideAttribute.Name).Value;
                }
                else
                {
                    if (mapping.RightsideEntity != null)
                        GetRelationFromPrototype(newRelations, mapping.LeftsideRelation).GetAttribute(mapping.LeftsideAttribute.Name).Value = GetEntityFromPrototype(entities, mapping.RightsideEntity).GetAttribute(mapping.RightsideAttribute.Name).Value;
                    else
                        GetRelationFromPrototype(newRelations, mapping.LeftsideRelation).GetAttribute(mapping.LeftsideAttribute.Name).Value = GetRelationFromPrototype(Path, mapping.RightsideRelation).GetAttribute(mapping.RightsideAttribute.Name).Value;
                }
            }
        }
        /// <summary>
        /// Single-entity form for rules without relations. Every right-side entity is made anew,
        /// without the reuse by name that the path form does, and entity mappings read values from
        /// pEntity's attributes.
        /// </summary>
        private void GenerateRightsideMM(Entity pEntity, RuleMM pRule)
        {
            List<Entity> entities = new List<Entity>();
            List<Relation> relations = new List<Relation>();
            string name = "";
            foreach (Entity prototype in pRule.RightsideEntities)
            {
                List<Attribute> list = new List<Attribute>();
                foreach (Attribute attribute in prototype.Attributes)
                {
                    list.Add(new Attribute(attribute.Name, attribute.Type, attribute.Mandatory, attribute.DefaultValue, attribute.Description));
                }
                name = GetEntityName(prototype, pRule, pEntity);
                Entity positionSource = GetEntity(name);
                if (positionSource == null)
                    positionSource = prototype;
                
                entities.Add(new Entity(name, prototype.InstancesCount, list, new List<Operation>(), new List<Constraint>(), prototype.UniqueFlag, prototype.Description, _NewModel, prototype, prototype.PictureElementName, prototype.PictureFileName, positionSource.Position, prototype.TextFont, prototype.FillColor));
            }
            foreach (Relation prototype in pRule.RightsideRelations)
            {
                List<Attribute> list = new List<Attribute>();
                foreach (Attribute attribute in prototype.Attributes)
                {
                    list.Add(new Attribute(attribute.Name, attribute.Type, attribute.Mandatory, attribute.DefaultValue, attribute.Description));
                }
                Entity source = null;
                Entity target = null;
                // This branch runs only when the rule creates no entities. The ends then come from
                // the source entity's own neighbours.
                if (pRule.RightsideEntities.Count == 0)
                {
                    if (pEntity.IncomingRelations.Count > 0)
                        source = pEntity.IncomingRelations[0].SourceEntity;
                    else
                        source = pEntity.OutgoingRelations[1].TargetEntity;

                    if (pEntity.OutgoingRelations.Count > 0)
                        target = pEntity.OutgoingRelations[0].TargetEntity;
                    else
                        target = pEntity.IncomingRelations[1].SourceEntity;
                }
                else
                {
                    // With new entities, the ends are those whose types match the relation type's
                    // own source and target types.
                    source = GetEntityFromPrototype(entities, prototype.SourceEntity);
                    target = GetEntityFromPrototype(entities, prototype.TargetEntity);
                }
                relations.Add(new Relation(GetRelationName(prototype, pRule, pEntity), prototype, prototype.Type, source, target, prototype.SourceMultiplicityMin, prototype.SourceMultiplicityMax, prototype.TargetMultiplicityMin, prototype.TargetMultiplicityMax, list, new List<Constraint>(), prototype.UniqueFlag, prototype.PicterElementName, prototype.TextFont, prototype.SourceRole, prototype.TargetRole, prototype.Bidirectional, prototype.Description, _NewModel));
            }

            foreach (Mapping mapping in pRule.Mappings)
            {
                if (mapping.LeftsideEntity != null)
                {
                    if (mapping.RightsideEntity != null)
                        GetEntityFromPrototype(entities, mapping.LeftsideEntity).GetAttribute(mapping.LeftsideAttribute.Name).Value = pEntity.GetAttribute(mapping.RightsideAttribute.Name).Value;
                    else
                        GetEntityFromPrototype(entities, mapping.LeftsideEntity).GetAttribute(mapping.LeftsideAttribute.Name).Value = GetRelationFromPrototype(Path, mapping.RightsideRelation).GetAttribute(mapping.RightsideAttribute.Name).Value;
                }
                else
                {
                    if (mapping.RightsideEntity != null)
                        GetRelationFromPrototype(relations, mapping.LeftsideRelation).GetAttribute(mapping.LeftsideAttribute.Name).Value = pEntity.GetAttribute(mapping.RightsideAttribute.Name).Value;
                    else
                        GetRelationFromPrototype(relations, mapping.LeftsideRelation).GetAttribute(mapping.LeftsideAttribute.Name).Value = GetRelationFromPrototype(Path, mapping.RightsideRelation).GetAttribute(mapping.RightsideAttribute.Name).Value;
                }
            }
        }
        /// <summary>
        /// Names a new entity. A mapping that targets this type's name attribute, in either
        /// accepted spelling and ignoring case and surrounding spaces, supplies the name from the
        /// matched entity or path relation. Otherwise the name is the type name plus the count of
        /// entities of that type already in the new model: with two such, a Table type gives
        /// Table2.
        /// </summary>
        private string GetEntityName(Entity pEntityPrototype, RuleMM pRuleMM, List<Entity> pPathEntities, List<Relation> pPath)
        {
            foreach (Mapping mapping in pRuleMM.Mappings)
            {
                if ((mapping.LeftsideEntity != null && mapping.LeftsideEntity.Name == pEntityPrototype.Name) && (mapping.LeftsideAttribute.Name.Trim().ToLower() == "имя" || mapping.LeftsideAttribute.Name.Trim().ToLower() == "name"))
                {
                    // The entity side is tried first; a mapping without a right entity reads the
                    // path relation.
                    if (mapping.RightsideEntity != null)
                        return GetEntityFromPrototype(pPathEntities, mapping.RightsideEntity).GetAttribute(mapping.RightsideAttribute.Name).Value.ToString();
                    else
                        return GetRelationFromPrototype(pPath, mapping.RightsideRelation).GetAttribute(mapping.RightsideAttribute.Name).Value.ToString();
                }
            }
            return pEntityPrototype.Name + _NewModel.GetEntityCountFromPrototype(pEntityPrototype).ToString();
        }
        /// <summary>
        /// Same naming for the single-entity form; a name mapping always reads pEntity's attribute.
        /// </summary>
        private string GetEntityName(Entity pEntityPrototype, RuleMM pRuleMM, Entity pEntity)
        {
            foreach (Mapping mapping in pRuleMM.Mappings)
            {
                if ((mapping.LeftsideEntity != null && mapping.LeftsideEntity.Name == pEntityPrototype.Name) && (mapping.LeftsideAttribute.Name.Trim().ToLower() == "имя" || mapping.LeftsideAttribute.Name.Trim().ToLower() == "name"))
                {
                    return pEntity.GetAttribute(mapping.RightsideAttribute.Name).Value.ToString();
                }
            }
            return pEntityPrototype.Name + _NewModel.GetEntityCountFromPrototype(pEntityPrototype).ToString();
        }
        /// <summary>
        /// Relation names follow the same scheme, but here the path relation side is tried first
        /// and the matched entity side is the fallback. Without a mapping the name is the type name
        /// plus the count of relations of that type in the new model.
        /// </summary>
        private string GetRelationName(Relation pRelationPrototype, RuleMM pRuleMM, List<Entity> pPathEntities, List<Relation> pPath)
        {
            foreach (Mapping mapping in pRuleMM.Mappings)
            {
                if (    (mapping.LeftsideRelation != null && mapping.LeftsideRelation.Name == pRelationPrototype.Name) && 
                        (mapping.LeftsideAttribute.Name.Trim().ToLower() == "имя" || mapping.LeftsideAttribute.Name.Trim().ToLower() == "name")
                    )
                {
                    if (mapping.RightsideRelation != null)
                        return GetRelationFromPrototype(pPath, mapping.RightsideRelation).GetAttribute(mapping.RightsideAttribute.Name).Value.ToString();
                    else
                        return GetEntityFromPrototype(pPathEntities, mapping.RightsideEntity).GetAttribute(mapping.RightsideAttribute.Name).Value.ToString();
                }
            }
            return pRelationPrototype.Name + _NewModel.GetRelationCountFromPrototype(pRelationPrototype).ToString();
        }
        /// <summary>
        /// Single-entity form; a name mapping reads pEntity's attribute.
        /// </summary>
        private string GetRelationName(Relation pRelationPrototype, RuleMM pRuleMM, Entity pEntity)
        {
            foreach (Mapping mapping in pRuleMM.Mappings)
            {
                if ((mapping.LeftsideRelation != null && mapping.LeftsideRelation.Name == pRelationPrototype.Name) &&
                        (mapping.LeftsideAttribute.Name.Trim().ToLower() == "имя" || mapping.LeftsideAttribute.Name.Trim().ToLower() == "name")
                    )
                {
                    return pEntity.GetAttribute(mapping.RightsideAttribute.Name).Value.ToString();
                }
            }
            return pRelationPrototype.Name + _NewModel.GetRelationCountFromPrototype(pRelationPrototype).ToString();
        }
        #endregion
        /// <summary>
        /// Builds XMI text for this model in a local string: a fixed header carrying the model
        /// name, then one class element per entity. Identifiers come from list positions: E plus
        /// the entity's index, R plus the relation's index in this model for generalization links,
        /// RR plus entity and relation index for association ends, and A plus entity and attribute
        /// index for attributes.
        /// </summary>
        private void SaveToXMI()
        {
            string text = "<?xml version = \"1.0\" encoding = \"UTF-8\" ?>\n<!DOCTYPE XMI SYSTEM \"uml.dtd\">\n<XMI xmi.version =\"1.0\">\n<XMI.header><XMI.metamodel xmi.name=\"UML\" xmi.version=\"1.1\"/></XMI.header>\n<XMI.content>\n<Model_Management.Model xmi.id = \"0\">\n<Foundation.Core.ModelElement.name>" + _Name + "</Foundation.Core.ModelElement.name>\n<Foundation.Core.ModelElement.visibility xmi.value = \"public\"/>\n<Foundation.Core.GeneralizableElement.isRoot xmi.value = \"false\"/>\n<Foundation.Core.GeneralizableElement.isLeaf xmi.value = \"false\"/>\n<Foundation.Core.GeneralizableElement.isAbstract xmi.value = \"false\"/>\n";
           
            foreach (Entity entity in Entities)
            {
                // isAbstract is the text of a bool, True or False, and is True for a type whose
                // InstancesCount is -1.
                text = text + "<Foundation.Core.Namespace.ownedElement>\n<Foundation.Core.Class xmi.id = E" + Entities.IndexOf(entity) + ">\n<Foundation.Core.ModelElement.name>" + entity.Name + "</Foundation.Core.ModelElement.name>\n<Foundation.Core.ModelElement.visibility xmi.value = \"public\"/>\n<Foundation.Core.GeneralizableElement.isRoot xmi.value = \"false\"/>\n<Foundation.Core.GeneralizableElement.isLeaf xmi.value = \"false\"/>\n<Foundation.Core.GeneralizableElement.isAbstract xmi.value = " + (entity.InstancesCount == -1).ToString() + "/>\n<Foundation.Core.Class.isActive xmi.value = \"false\"/>\n";
                foreach (Relation relation in entity.Relations)
                {
                    
                    if(relation.Type == RelationType.Inheritance)
                    {
                        // The child of an inheritance link, its source, lists it as a
                        // generalization; the parent lists it as a specialization.
                        if(relation.SourceEntity == entity)
                            text = text + "<Foundation.Core.GeneralizableElement.generalization><Foundation.Core.Generalization xmi.idref = R" + Relations.IndexOf(relation) + "/>\n</Foundation.Core.GeneralizableElement.generalization>\n";
                        else
                            text = text + "<Foundation.Core.GeneralizableElement.specialization><Foundation.Core.Generalization xmi.idref = R" + Relations.IndexOf(relation) + "/>\n</Foundation.Core.GeneralizableElement.specialization>\n";
                    }
                }
                foreach (Relation relation in entity.Relations)
                {
                    // Only association and aggregation relations get association ends; other types
                    // add nothing here.
                    if(relation.Type == RelationType.Association ||  relation.Type == RelationType.Aggregation)
                        text = text + "<Foundation.Core.Classifier.associationEnd><Foundation.Core.AssociationEnd xmi.idref = RR" + Entities.IndexOf(entity) + "_" + entity.Relations.IndexOf(relation) + "/>\n</Foundation.Core.Classifier.associationEnd>\n";
                }
                // An entity without attributes still gets an empty feature element.
                if (entity.Attributes.Count > 0)
                {
                    foreach (Attribute attribute in entity.Attributes)
                        text = text + "<Foundation.Core.Classifier.feature>\n<Foundation.Core.Attribute xmi.id = A" + Entities.IndexOf(entity) + "_" + entity.Attributes.IndexOf(attribute) + ">\n<Foundation.Core.ModelElement.name>" + attribute.Name + "</Foundation.Core.ModelElement.name>\n<Foundation.Core.ModelElement.visibility xmi.value = \"public\"/><Foundation.Core.Feature.ownerScope xmi.value = \"instance\"/>\n<Foundation.Core.StructuralFeature.multiplicity>1..1</Foundation.Core.StructuralFeature.multiplicity>\n<Foundation.Core.StructuralFeature.changeable xmi.value = \"none\"/>\n<Foundation.Core.StructuralFeature.targetScope xmi.value = \"instance\"/>\n<Foundation.Core.Attribute.initialValue><Foundation.Data_Types.Expression/></Foundation.Core.Attribute.initialValue>\n<Foundation.Core.StructuralFeature.type><Foundation.Core.DataType/></Foundation.Core.StructuralFeature.type></Foundation.Core.Attribute>\n</Foundation.Core.Classifier.feature>\n";
                }
                else text += "<Foundation.Core.Classifier.feature>\n</Foundation.Core.Classifier.feature>";
            }
            text += "</Foundation.Core.Class>\n";
        }
    }
}
