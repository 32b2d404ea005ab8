<%@ Page Language="C#" AutoEventWireup="true" Inherits="OE_manager_SOLLAZO_Book_SOLLAZO_Book_DataView" %>
