<%@ Page Title="Checkout" Language="C#" AutoEventWireup="true" CodeBehind="CustomerOrder.aspx.cs" Inherits="GroceryStore.Cart.CustomerOrder" %>
