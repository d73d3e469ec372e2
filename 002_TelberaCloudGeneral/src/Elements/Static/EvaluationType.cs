/*
 * Kinds of evaluation item: element, signature, text or question.
 */
using Telbera.Cloud.General.Elements.Static;

namespace Telbera.Cloud.General.Elements.Static
{
    public enum EvaluationType { Element, Signature, Text, Question }
}
