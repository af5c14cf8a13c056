/*
 * Holds one dependency condition as nine free-form strings, each property a plain get/set over its
 * own private field. There is no checking or conversion, so every value starts null and keeps
 * whatever is assigned, including null or empty. Nothing in this class parses, combines or
 * evaluates the values, including the parenthesis and operator text; callers must read and
 * interpret them.
 */
using System;

namespace GalveZa.Application.Gui.Forms
{
    public class DependsOnCondition
    {
        private string type;
        private string objectName;
        private string condition;
        private string whatsDone;
        /// <summary>
        /// The leading underscore is needed because operator is a reserved C# keyword and cannot be
        /// a plain identifier.
        /// </summary>
        private string _operator;
        private string firstParanthesis;
        private string lastParanthesis;
        private string availability;
        private string restrictor;

        /// <summary>
        /// This returns a string, not System.Type, so it holds text only.
        /// </summary>
        public string Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }
        public string ObjectName
        {
            get
            {
                return objectName;
            }
            set
            {
                objectName = value;
            }
        }
        public string Condition
        {
            get
            {
                return condition;
            }
            set
            {
                condition = value;
            }
        }
        public string WhatsDone
        {
            get
            {
                return whatsDone;
            }
            set
            {
                whatsDone = value;
            }
        }
        public string Operator
        {
            get
            {
                return _operator;
            }
            set
            {
                _operator = value;
            }
        }
        public string FirstParanthesis
        {
            get
            {
                return firstParanthesis;
            }
            set
            {
                firstParanthesis = value;
            }
        }
        public string LastParanthesis
        {
            get
            {
                return lastParanthesis;
            }
            set
            {
                lastParanthesis = value;
            }
        }
        public string Availability
        {
            get
            {
                return availability;
            }
            set
            {
                availability = value;
            }
        }
        public string Restrictor
        {
            get
            {
                return restrictor;
            }
            set
            {
                restrictor = value;
            }
        }
    }
}
