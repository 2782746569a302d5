<%@ Application Codebehind="Global.asax.cs" Inherits="GroceryStore.Global" Language="C#" %>
