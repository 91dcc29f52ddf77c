/*
 * Lists three uniqueness scopes (per metamodel, per model, none), each with a Russian display
 * Description.
 */
using System.ComponentModel;

namespace MetaLanguage
{
    public enum Unique
    {
        [Description("Уникально в рамках метамодели")]
        UniquePerMetaModel,
        [Description("Уникально в рамках модели")]
        UniquePerModel, 
        [Description("Не уникально")]
        NonUnique
    };
}
