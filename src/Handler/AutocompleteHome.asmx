<%@ WebService Language="C#" CodeBehind="AutocompleteHome.asmx.cs" Class="GroceryStore.Handler.AutocompleteHome" %>
