/*
 * Compares two integers by an operator given as a string; any other string, null included, falls
 * back to equality.
 */
namespace Util {
    public class OperatorCriteria {
        public bool StringOperate(string op, int a, int b) {
            if (op == "!=") return a != b;
            if (op == "<=") return a <= b;
            if (op == ">=")    return a >= b;
            if (op == "<") return a < b;
            if (op == ">")    return a > b;
            return a == b;
        }
    }
}
