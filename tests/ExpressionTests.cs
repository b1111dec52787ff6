/*
 * Checks Expression against known values: operator precedence and brackets, left-to-right chaining
 * of minus and divide, the functions and constants with X set to 2.5, and that input which cannot
 * be computed, including an empty formula, gives 0.
 */
using Xunit;

namespace Calcurator.Tests {
	public class ExpressionTests {
		[Theory]
		[InlineData("1+2*3", 7)]
		[InlineData("(1+2)*3", 9)]
		[InlineData("10-4-3", 3)]
		[InlineData("8/2/2", 2)]
		[InlineData("2*3^2", 18)]
		[InlineData("7%4+1", 4)]
		[InlineData(" 1.5 * 2 ", 3)]
		public void PrecedenceAndBrackets(string formula, double value) {
			// The third argument compares the doubles to 10 decimal places.
			Assert.Equal(value, new Expression(formula).Execute(0), 10);
		}

		[Theory]
		[InlineData("Sin(Pi/2)", 1)]
		[InlineData("Cos(0)", 1)]
		[InlineData("Tan(Pi/4)", 1)]
		[InlineData("Tan(0)+X", 2.5)]
		[InlineData("Log(e)", 1)]
		[InlineData("Root(16)", 4)]
		[InlineData("Abs(Minus(3))", 3)]
		[InlineData("Random(1)", 0)]
		[InlineData("X*2", 5)]
		public void FunctionsConstantsAndX(string formula, double value) {
			// With X at 2.5, Tan(0)+X is 2.5 and X*2 is 5.
			Assert.Equal(value, new Expression(formula).Execute(2.5), 10);
		}

		[Theory]
		[InlineData("1/0")]
		[InlineData("5%0")]
		[InlineData("Log(0)")]
		[InlineData("Root(-1)")]
		[InlineData("")]
		public void WhatCannotBeComputedGivesZero(string formula) {
			Assert.Equal(0, new Expression(formula).Execute(0));
		}
	}
}
