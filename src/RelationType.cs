/*
 * Lists three relation kinds, each with a Russian display Description.
 */
using System.ComponentModel;

namespace MetaLanguage
{
    public enum RelationType 
    {
        [Description("Ассоциация")]
        Association, 
        [Description("Агрегация")]
        Aggregation, 
        [Description("Наследование")]
        Inheritance
    };
}
