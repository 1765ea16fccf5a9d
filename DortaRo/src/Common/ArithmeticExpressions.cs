/*
 * Evaluates an arithmetic formula of numbers, + - * / and brackets, given as space-separated
 * tokens, and returns a double. getColuExpression turns the tokens into postfix order with a stack
 * of pending operators. CalculateResult then reduces that postfix list one operator at a time
 * until a single value remains.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
namespace DortaRo.Common
{
    /// <summary>
    /// Holds only static methods, so no state is kept between calls.
    /// </summary>
    public class ArithmeticExpressions
    {
      
        #region 计算费用公式


        /// <summary>
        /// 获取后缀表达式
        /// </summary>
        /// <param name="exp"></param>
        /// <returns></returns>
        public static List<string> getColuExpression(string exp)
        {
            // The encoder only supplies the first byte of each token, and that byte decides
            // whether the token is an operator or an operand.
            ASCIIEncoding ascii = new ASCIIEncoding();
            Stack st = new Stack();
            // The input is split only on spaces, so "2+3" stays one token and is handled as a
            // single operand.
            string[] expArr = exp.Split(' ');
            List<string> expList = new List<string>();
            //进行中缀表达式转后缀表达式算法
            for (int i = 0; i < expArr.Length; i++)
            {
                //判断当前符号是否是符号
                int AsciiInt = ascii.GetBytes(expArr[i])[0];
                // Bytes 40 to 47 cover brackets and + - * /, but also comma and dot, so a token
                // starting with "." is handled as an operator.
                if (AsciiInt < 48 && AsciiInt > 39)
                {
                    if (st.Count > 0)
                    {
                        // preStr is the operator on top of the stack, and each precedence decision
                        // below compares the current token against it.
                        string preStr = st.Peek().ToString();
                        //判断当前符号是// 和 *
                        if (expArr[i] == "*" || expArr[i] == "/")
                        {


                            // A * or / directly before "(" is pushed so the bracket is evaluated
                            // first.
                            if (expArr[i + 1] == "(")
                            {
                                // A * or / already waiting has the same precedence, so it is
                                // emitted before the new one is pushed; this keeps left-to-right
                                // order.
                                if (preStr == "*" || preStr == "/")
                                    expList.Add(st.Pop().ToString());
                                st.Push(expArr[i]);
                            }
                            else
                            {
                                if (preStr == "(")
                                {
                                    st.Push(expArr[i]);
                                }
                                else if (preStr == "*" || preStr == "/")
                                {
                                    // For example, "8 / 2 * 3" becomes 8 2 / 3 *, which evaluates
                                    // to 4 * 3 = 12.
                                    expList.Add(st.Pop().ToString());
                                    st.Push(expArr[i]);
                                    continue;
                                }
                                else
                                {
                                    st.Push(expArr[i]);
                                }
                            }
                        }
                        else if (expArr[i] == "+" || expArr[i] == "-")
                        {
                            if (preStr == "(")
                            {
                                st.Push(expArr[i]);
                            }
                            else
                            {
                                // + and - bind loosest, so the top operator is emitted, and one
                                // more below it if that is not a "(". For example, "2 * 3 - 4"
                                // becomes 2 3 * 4 -.
                                expList.Add(st.Pop().ToString());
                                if (st.Count > 0 && st.Peek().ToString() != "(")
                                {
                                    expList.Add(st.Pop().ToString());
                                }
                                st.Push(expArr[i]);
                            }

                        }
                        else if (expArr[i] == "(")
                        {
                            st.Push(expArr[i]);
                        }
                        else
                        {
                            // A ")" as the final token emits its operator, drops the "(", and
                            // flushes the rest of the stack.
                            if (i + 1 == expArr.Length)
                            {
                                expList.Add(st.Pop().ToString());
                                st.Pop();

                                while (st.Count > 0)
                                    expList.Add(st.Pop().ToString());

                                break;
                            }

                            // A closing bracket pops every operator down to the "(" beneath it,
                            // then drops the "(".
                            while (st.Peek().ToString() != "(")
                                expList.Add(st.Pop().ToString());
                            st.Pop();

                        }
                    }
                    else
                    {
                        // With an empty stack, any operator token, including "(", is simply
                        // pushed.
                        st.Push(expArr[i]);
                    }
                }
                else
                {
                    // The last operand flushes the stack; a formula with no operators leaves
                    // just the number.
                    if (i + 1 == expArr.Length)
                    {
                        // For "1 + 2 * 3", the operands go straight to the output and + and * wait
                        // on the stack. The final 3 then flushes them, giving 1 2 3 * +.
                        expList.Add(expArr[i]);
                        if (st.Count > 0)
                            expList.Add(st.Pop().ToString());

                        while (st.Count > 0)
                            expList.Add(st.Pop().ToString());
                        break;
                    }
                    // Operands are appended at once, in their original order; only operators are
                    // held back.
                    expList.Add(expArr[i]);
                }
            }
            return expList;
        }



        /// <summary>
        /// 计算公式
        /// </summary>
        /// <param name="expre"></param>
        /// <returns></returns>
        public static double CalculateResult(string expre)
        {
            // The conversion runs before the try block, so only failures during evaluation are
            // turned into 0.
            List<string> expressions = getColuExpression(expre);
            try
            {
                while (expressions.Count > 1)
                {
                    // Each pass finds the leftmost operator, whose two operands are the two
                    // entries just before it. For 1 2 3 * +, the first pass yields 1 6 + and the
                    // second yields 7.
                    for (int i = 0; i < expressions.Count; i++)
                    {
                        double result = 0d;
                        if (expressions[i] == "+")
                            result = Convert.ToDouble(expressions[i - 2]) + Convert.ToDouble(expressions[i - 1]);
                        else if (expressions[i] == "-")
                            result = Convert.ToDouble(expressions[i - 2]) - Convert.ToDouble(expressions[i - 1]);
                        else if (expressions[i] == "*")
                            result = Convert.ToDouble(expressions[i - 2]) * Convert.ToDouble(expressions[i - 1]);
                        else if (expressions[i] == "/")
                        {
                            // This is double division, so a zero divisor gives infinity or NaN
                            // rather than an exception, and the catch below does not see it.
                            result = Convert.ToDouble(expressions[i - 2]) / Convert.ToDouble(expressions[i - 1]);
                        }
                        else
                            continue;
                        // The result takes the first operand's slot and the operator and second
                        // operand are removed, so the list shrinks by two each round.
                        expressions[i - 2] = result.ToString();
                        // The operator at i is removed before i - 1, so the index of the second
                        // operand is still valid when it is removed.
                        expressions.RemoveAt(i);
                        expressions.RemoveAt(i - 1);
                        break;
                    }
                }
            }
            catch (Exception e)
            { expressions.Clear(); expressions.Add("0"); }
            // The list now holds one entry: the final result, or the lone operand of a formula
            // with no operators, such as "5".
            return Convert.ToDouble(expressions[0]);
        }
        #endregion
    }
}
